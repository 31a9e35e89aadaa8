// MapWinGIS の地図コントロール AxMapWinGIS.AxMap の代役。
// レイヤー、その色、現在の表示範囲を保持するだけで、何も描画しない。
using System.Collections.Generic;
using System.Windows.Forms;

namespace AxMapWinGIS
{
    /// <summary>
    /// Keeps each added layer under a handle counted up from 0, with fill, line and point colours
    /// in per-handle dictionaries; AddLayer ignores Visible here, whereas MapWinGIS sets the new
    /// layer's visibility from it.
    /// </summary>
    public class AxMap : Control
    {
        private object extents = new MapWinGIS.Extents();
        private int nextHandle = 0;
        private Dictionary<int, object> layers = new Dictionary<int, object>();
        private Dictionary<int, uint> fillColors = new Dictionary<int, uint>();
        private Dictionary<int, uint> lineColors = new Dictionary<int, uint>();
        private Dictionary<int, uint> pointColors = new Dictionary<int, uint>();

        /// <summary>
        /// 現在の表示範囲（MapWinGIS.Extents）
        /// </summary>
        public object Extents
        {
            get
            {
                return extents;
            }
            set
            {
                extents = value;
            }
        }

        /// <summary>
        /// レイヤーを追加し、新しいハンドルを返す
        /// </summary>
        public int AddLayer(object Object, bool Visible)
        {
            layers[nextHandle] = Object;
            return nextHandle++;
        }

        /// <summary>
        /// ハンドルのレイヤーを返す（無ければnull）
        /// </summary>
        public object get_GetObject(int LayerHandle)
        {
            object layer;
            layers.TryGetValue(LayerHandle, out layer);
            return layer;
        }

        public void set_ShapeLayerFillColor(int LayerHandle, uint color)
        {
            fillColors[LayerHandle] = color;
        }

        public uint get_ShapeLayerFillColor(int LayerHandle)
        {
            return fillColors[LayerHandle];
        }

        public void set_ShapeLayerLineColor(int LayerHandle, uint color)
        {
            lineColors[LayerHandle] = color;
        }

        public uint get_ShapeLayerLineColor(int LayerHandle)
        {
            return lineColors[LayerHandle];
        }

        public void set_ShapeLayerPointColor(int LayerHandle, uint color)
        {
            pointColors[LayerHandle] = color;
        }

        public uint get_ShapeLayerPointColor(int LayerHandle)
        {
            return pointColors[LayerHandle];
        }
    }
}
