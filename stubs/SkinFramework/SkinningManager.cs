// Stand-in for the outside skinning library that frmMain's designer uses: it keeps the skin and
// the form it is given and draws nothing, so the form keeps its plain Windows Forms look.
using System.ComponentModel;
using System.Windows.Forms;

namespace SkinFramework
{
    public enum DefaultSkin
    {
        Default
    }

    public class SkinningManager : Component
    {
        public DefaultSkin DefaultSkin { get; set; }
        public Form ParentForm { get; set; }
    }
}
