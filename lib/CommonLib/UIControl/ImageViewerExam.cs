using Belrorel.Library.DataModel;

namespace Belrorel.Library.CommonLib.UIControl
{
    /// <summary>
    /// A view tile of the exam screen: the work and view it belongs to and, once acquired, its
    /// local image.
    /// </summary>
    public class ImageViewerExam : ImageViewer
    {
        private readonly BELROREL_WORK m_Work;
        private readonly BELROREL_VIEW m_View;
        private readonly BELROREL_LOCAL_IMAGE m_LocalImage;

        /// <param name="localImage">null while the view has no image.</param>
        public ImageViewerExam(BELROREL_WORK work, BELROREL_VIEW view, BELROREL_LOCAL_IMAGE localImage)
        {
            m_Work = work;
            m_View = view;
            m_LocalImage = localImage;
        }

        public BELROREL_WORK GetWork()
        {
            return m_Work;
        }

        public BELROREL_VIEW GetView()
        {
            return m_View;
        }

        public BELROREL_LOCAL_IMAGE GetLocalImage()
        {
            return m_LocalImage;
        }
    }
}
