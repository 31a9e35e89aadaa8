using System.Windows.Forms;
using System.Drawing;
using MapWinGIS;


namespace MellaRix
{
    static public class UI
    {
        public static void ToPoint(AxMapWinGIS.AxMap axMap1, double x, double y)
        {
        }
       /// <summary>
        /// TreeNodeのTagに格納されたTagNameを比較して同じレイヤーかどうかを判定する
        /// </summary>
        public static bool IsChildNode(TreeNode parentNode, TreeNode childNode)
        {
            // Both nodes must carry a NodeTag; otherwise the as-cast gives null and reading
            // TagName throws.
            NodeTag nodetag1 = parentNode.Tag as NodeTag;
            NodeTag nodetag2 = childNode.Tag as NodeTag;
            return nodetag1.TagName == nodetag2.TagName;
        }
        /// <summary>
        /// Packs the colour as 0xAARRGGBB; for example, opaque red gives 0xFFFF0000.
        /// </summary>
        public static uint ColorToUInt(this Color color) //色をUINTへ
        {
            return (((uint)(color.A) << 24) | ((uint)(color.R) << 16) | ((uint)(color.G) << 8) | (color.B));

        }






    }
}
