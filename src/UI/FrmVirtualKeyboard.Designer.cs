using System.Drawing;
using System.Windows.Forms;
using Belrorel.Library.MiniControl;

namespace Belrorel.Library.MVC.UI
{
    public partial class FrmVirtualKeyboard
    {
        /// <summary>
        /// Five rows of keys on a 15-column grid; each key is wired to the handler of its kind:
        /// plain keys (Tag from InitTag) to BtnVk_Click, arrows to BtnVkLeft_Click, Shift, Ctrl
        /// and Alt to BtnVkShift_Click, and Caps Lock, IME and Close to their own handlers.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            m_TlpMain = new MiniTableLayoutPanel();
            object[][] rows =
            {
                new object[] { m_BtnVkCaesuraSign = Key("`"), m_BtnVkOne = Key("1"), m_BtnVkTwo = Key("2"), m_BtnVkThree = Key("3"),
                    m_BtnVkFour = Key("4"), m_BtnVkFive = Key("5"), m_BtnVkSix = Key("6"), m_BtnVkSeven = Key("7"), m_BtnVkEight = Key("8"),
                    m_BtnVkNine = Key("9"), m_BtnVkZero = Key("0"), m_BtnVkSubtract = Key("-"), m_BtnVkAdd = Key("="),
                    m_BtnVkSeperator = Key("\\"), m_BtnVkBackspace = Key("Back") },
                new object[] { m_BtnVkTab = Key("Tab"), 2, m_BtnVkQ = Key("q"), m_BtnVkW = Key("w"), m_BtnVkE = Key("e"), m_BtnVkR = Key("r"),
                    m_BtnVkT = Key("t"), m_BtnVkY = Key("y"), m_BtnVkU = Key("u"), m_BtnVkI = Key("i"), m_BtnVkO = Key("o"), m_BtnVkP = Key("p"),
                    m_BtnVkLBracket = Key("["), m_BtnVkRBracket = Key("]"), m_BtnVkDelete = Key("Del") },
                new object[] { m_BtnVkCapsLock = Key("Caps", BtnVkCapsLock_Click), 2, m_BtnVkA = Key("a"), m_BtnVkS = Key("s"), m_BtnVkD = Key("d"),
                    m_BtnVkF = Key("f"), m_BtnVkG = Key("g"), m_BtnVkH = Key("h"), m_BtnVkJ = Key("j"), m_BtnVkK = Key("k"), m_BtnVkL = Key("l"),
                    m_BtnVkSemicolon = Key(";"), m_BtnVkQuotationMark = Key("'"), m_BtnVkEnter = Key("Enter"), 2 },
                new object[] { m_BtnVkShift = Key("Shift", BtnVkShift_Click), 2, m_BtnVkZ = Key("z"), m_BtnVkX = Key("x"), m_BtnVkC = Key("c"),
                    m_BtnVkV = Key("v"), m_BtnVkB = Key("b"), m_BtnVkN = Key("n"), m_BtnVkM = Key("m"), m_BtnVkComma = Key(","),
                    m_BtnVkPeriod = Key("."), m_BtnVkQuestionMark = Key("/"), m_BtnVkUp = Key("Up", BtnVkLeft_Click),
                    m_BtnVkIME = Key("IME", BtnVkIME_Click), m_BtnVkClose = Key("Close", BtnVkClose_Click) },
                new object[] { m_BtnVkCtrl = Key("Ctrl", BtnVkShift_Click), 2, m_BtnVkAlt = Key("Alt", BtnVkShift_Click), 2,
                    m_BtnVkWhiteSpace = Key(" "), 8, m_BtnVkLeft = Key("Left", BtnVkLeft_Click),
                    m_BtnVkDown = Key("Down", BtnVkLeft_Click), m_BtnVkRight = Key("Right", BtnVkLeft_Click) }
            };

            m_TlpMain.SuspendLayout();
            SuspendLayout();
            m_TlpMain.Dock = DockStyle.Fill;
            m_TlpMain.Name = "m_TlpMain";
            m_TlpMain.ColumnCount = 15;
            m_TlpMain.RowCount = rows.Length;
            for (int c = 0; c < m_TlpMain.ColumnCount; c++)
            {
                m_TlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F / m_TlpMain.ColumnCount));
            }
            for (int r = 0; r < rows.Length; r++)
            {
                m_TlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F / rows.Length));
                int column = 0;
                for (int i = 0; i < rows[r].Length; i++)
                {
                    // A number after a key is its width in columns.
                    var button = (MiniButton)rows[r][i];
                    int span = i + 1 < rows[r].Length && rows[r][i + 1] is int ? (int)rows[r][++i] : 1;
                    m_TlpMain.Controls.Add(button, column, r);
                    m_TlpMain.SetColumnSpan(button, span);
                    column += span;
                }
            }

            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(900, 300);
            Controls.Add(m_TlpMain);
            FormBorderStyle = FormBorderStyle.None;
            Name = "FrmVirtualKeyboard";
            ShowInTaskbar = false;
            TopMost = true;
            FormClosing += FrmVirtualKeyboard_FormClosing;
            m_TlpMain.ResumeLayout(false);
            ResumeLayout(false);
        }

        private MiniButton Key(string text, System.EventHandler click = null)
        {
            var button = new MiniButton
            {
                Dock = DockStyle.Fill,
                Margin = new Padding(2),
                Text = text,
                TabStop = false
            };
            button.Click += click ?? BtnVk_Click;
            // The letter keys are found by name ("m_BtnVkA") when their case follows Caps Lock.
            if (text.Length == 1 && char.IsLetter(text[0]))
            {
                button.Name = "m_BtnVk" + text.ToUpperInvariant();
            }
            return button;
        }
    }
}
