/*
 * Static helpers for Form1: recentre the map without changing its zoom, compare tree nodes by
 * layer name, and pack a Color into an unsigned integer for the map's colour setters.
 */
using System.Windows.Forms;
using System.Drawing;
using MapWinGIS;


namespace MellaRix
{
    static public class UI
    {
        /// <summary>
        /// 地図の表示範囲の幅と高さを保ったまま、(x, y)を中心にする
        /// </summary>
        public static void ToPoint(AxMapWinGIS.AxMap axMap1, double x, double y)
        {
            Extents extents = (Extents)axMap1.Extents;
            double width = extents.xMax - extents.xMin;
            double height = extents.yMax - extents.yMin;
            // The width and height are kept and only the centre moves. For example, an extent
            // 0-100 wide centred on x = 500 becomes 450-550. Both z bounds are set to 0.
            extents.SetBounds(x - width / 2, y - height / 2, 0, x + width / 2, y + height / 2, 0);
            axMap1.Extents = extents;
        }
       /// <summary>
        /// TreeNodeのTagに格納されたTagNameを比較して同じレイヤーかどうかを判定する
        /// </summary>
        public static bool IsChildNode(TreeNode parentNode, TreeNode childNode)
        {
            NodeTag nodetag1 = parentNode.Tag as NodeTag;
            NodeTag nodetag2 = childNode.Tag as NodeTag;
            // Only the names are compared, so files with the same base name count as the same
            // layer.
            return nodetag1.TagName == nodetag2.TagName;
        }
        public static uint ColorToUInt(this Color color) //色をUINTへ
        {
            // Packs the colour as 0xAARRGGBB. Opaque red (A 255, R 255, G 0, B 0) gives
            // 0xFFFF0000.
            return (((uint)(color.A) << 24) | ((uint)(color.R) << 16) | ((uint)(color.G) << 8) | (color.B));

        }






    }
}
