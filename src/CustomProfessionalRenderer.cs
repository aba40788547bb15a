/*
 * Supplies fixed colours for tool strip painting by overriding ProfessionalColorTable. Tool strips
 * shade from light to darker grey, and tool strip panels shade from gold to ivory.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Valvador
{
    internal class CustomProfessionalRenderer : ProfessionalColorTable
    {
        public override Color ToolStripGradientBegin { get { return Color.FromArgb(230, 230, 230); } }
        public override Color ToolStripGradientMiddle { get { return Color.FromArgb(200, 200, 200); } }
        public override Color ToolStripGradientEnd { get { return Color.FromArgb(150, 150, 140); } }
        public override Color ToolStripPanelGradientBegin { get { return Color.Gold; } }
        public override Color ToolStripPanelGradientEnd { get { return Color.Ivory; } }
    }
}
