/*
 * A base user control for a clickable figure made of picture boxes, each mapped in
 * BodypartImageDict to its normal image file and tagged with a BodyDescription. A subclass fills
 * the dictionary, then calls LoadVirtualManPictures to show the normal images and attach the mouse
 * handlers. Hovering shows a "_dow" variant image, and leaving restores the normal one unless that
 * box is the selected part. Clicking restores the previously selected box, stores the new part in
 * CurrentBodyPart and raises BodyPartChanged.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing;
using Belrorel.Library.DataModel.XmlEntity.Protocol;

namespace Belrorel.Library.MVC.UI.Siemens
{
    public class AbstractVirtualMan : UserControl
    {
        private IContainer components;
        public virtual void Initialize() { }
        public event Action<BodyDescription> BodyPartChanged;
        public BodyDescription CurrentBodyPart {
            get;
            set;
        }
        /// <summary>
        /// Keys are the part boxes and values their normal image paths; LoadVirtualManPictures and
        /// ClearSelection read it, so it must be filled before either runs.
        /// </summary>
        protected Dictionary<PictureBox,String> BodypartImageDict;
        protected AbstractVirtualMan()
        {
            InitializeComponent();
        }
        protected void LoadVirtualManPictures(){
            foreach (var kv in BodypartImageDict) {
                kv.Key.Image = Image.FromFile(kv.Value);
                kv.Key.MouseClick += BodyPartMouseClick;
                kv.Key.MouseEnter += BodyPartMouseEnter;
                kv.Key.MouseLeave += BodyPartMouseLeave;
            }
        }
        /// <summary>
        /// 清除选择
        /// </summary>
        public void ClearSelection() {
            // Reloads every box's normal image but leaves CurrentBodyPart as it was.
            foreach (var kv in BodypartImageDict.Keys) {
                kv.Image = Image.FromFile(BodypartImageDict[kv]);
            }
        }
        /// <summary>
        /// 切换图片至选择图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BodyPartMouseEnter(Object sender, EventArgs e) {
            PictureBox control = sender as PictureBox;
            if (control==null) return;
            string imgPath = BodypartImageDict[control];
            FileInfo finfo = new FileInfo(imgPath);
            // Builds the hover path by inserting "_dow" before the extension, e.g. "img/arm.png"
            // becomes "img/arm_dow.png"; without that file the image is left unchanged.
            string downImgPath = imgPath.Substring(0, imgPath.LastIndexOf('.'))+"_dow"+finfo.Extension;
            if(File.Exists(downImgPath)!=false)
                control.Image = Image.FromFile(downImgPath);
        }
        /// <summary>
        /// 切换图片至普通图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BodyPartMouseLeave(Object sender, EventArgs e) {
            PictureBox control = sender as PictureBox;
            if (control == null) return;
            // The object casts force reference comparison; skipping the selected box keeps its
            // hover image as the mark of the selection.
            if ((object)(control.Tag as BodyDescription) == (object)CurrentBodyPart) return;
            control.Image = Image.FromFile(BodypartImageDict[control]);
        }
        /// <summary>
        /// 切换图片至选中图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BodyPartMouseClick(Object sender, EventArgs e) {
            Control box = sender as Control;
            var bd = box.Tag as BodyDescription;
            if ((object)bd == null) return;
            //如果点击的图片和切换之前选中图片的不是同一个图片的话
            if ((object)CurrentBodyPart != null && (object)CurrentBodyPart != (object)bd) {
                // Finds the box holding the previous selection to put back its normal image; First
                // throws if no box's Tag matches.
                var _pb = BodypartImageDict.Keys.Where<PictureBox>(p => (object)(p.Tag as BodyDescription) == (object)CurrentBodyPart).First<PictureBox>();
                _pb.Image = Image.FromFile(BodypartImageDict[_pb]);
            }
            // The clicked box keeps its hover image, since MouseLeave now skips it.
            CurrentBodyPart = bd;
            OnBodyPartChanged(bd);//切换选中图片
        }
        protected void OnBodyPartChanged(BodyDescription bd) {
            if (BodyPartChanged != null) {
                BodyPartChanged(bd);
            }
        }
        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();
          base.Dispose(disposing);
        }
        private void InitializeComponent() {
            this.SuspendLayout();
            this.AutoScaleMode = AutoScaleMode.None;
            this.Name = "AbstractVirtualMan";
            this.ResumeLayout(false);
        }
    }
}
