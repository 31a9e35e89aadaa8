/*
 * Writes small point shapefiles with NetTopologySuite into a temporary folder and checks how
 * Form1.AddShapefile and SetLayerColor record them. An added file becomes a tree node whose ShpTag
 * holds the layer's map handle and a DataTable copy of its attributes. Adding the same file again
 * keeps one node, a file that cannot be read returns false without adding a node, and colour
 * choices are written both to the map layer and to the tag.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using NetTopologySuite.Features;
using Xunit;

namespace MellaRix.Tests
{
    public class LayerTests
    {
        /// <summary>
        /// 属性が2つ（NAME, VALUE）の点を3つ持つシェープファイルを書く
        /// </summary>
        private static string WritePoints(string dir, string name)
        {
            List<IFeature> features = new List<IFeature>();
            for (int i = 0; i < 3; i++)
            {
                AttributesTable attributes = new AttributesTable();
                attributes.Add("NAME", "p" + i);
                attributes.Add("VALUE", 10 * i);
                features.Add(new Feature(new NetTopologySuite.Geometries.Point(140 + i, 36 + i), attributes));
            }
            string path = Path.Combine(dir, name + ".shp");
            NetTopologySuite.IO.Esri.Shapefile.WriteAllFeatures(features, path);
            return path;
        }

        [Fact]
        public void AddsShapefileOnceWithItsTable()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            using (Form1 form = new Form1())
            {
                Assert.True(form.AddShapefile(WritePoints(dir, "roads")));
                // The node text and TagName are the file name without its folder or extension.
                ShpTag tag = (ShpTag)form.treeView1.Nodes[0].Tag;
                Assert.Equal("roads", form.treeView1.Nodes[0].Text);
                Assert.Equal("roads", tag.TagName);
                Assert.IsType<MapWinGIS.Shapefile>(form.axMap1.get_GetObject(tag.IntHandler));
                Assert.Equal(new[] { "NAME", "VALUE" }, new[] { tag.dbfTable.Columns[0].ColumnName, tag.dbfTable.Columns[1].ColumnName });
                Assert.Equal(3, tag.dbfTable.Rows.Count);
                Assert.Equal("p2", tag.dbfTable.Rows[2]["NAME"].ToString());
                // Row 2 has VALUE 10 × 2 = 20; comparing text keeps the check independent of the
                // numeric type the attribute reader returns.
                Assert.Equal("20", tag.dbfTable.Rows[2]["VALUE"].ToString());

                // 同じレイヤーは追加しない
                Assert.True(form.AddShapefile(Path.Combine(dir, "roads.shp")));
                Assert.Single(form.treeView1.Nodes);

                Assert.True(form.AddShapefile(WritePoints(dir, "rivers")));
                Assert.Equal(2, form.treeView1.Nodes.Count);
                // Each added layer gets its own handle; with the map class used here these are 0
                // and then 1.
                Assert.NotEqual(tag.IntHandler, ((ShpTag)form.treeView1.Nodes[1].Tag).IntHandler);

                // A text file with a .shp extension cannot be opened, so AddShapefile returns
                // false and the tree keeps its two nodes.
                File.WriteAllText(Path.Combine(dir, "notes.shp"), "not a shapefile");
                Assert.False(form.AddShapefile(Path.Combine(dir, "notes.shp")));
                Assert.Equal(2, form.treeView1.Nodes.Count);
            }
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SetsLayerColoursOnMap()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            using (Form1 form = new Form1())
            {
                form.AddShapefile(WritePoints(dir, "roads"));
                ShpTag tag = (ShpTag)form.treeView1.Nodes[0].Tag;

                // The menu item passed in picks which colour is set. The map receives the colour
                // as ColorToUInt gives it, while the tag keeps the Color itself.
                form.SetLayerColor(tag, form.fillColorToolStripMenuItem, Color.Red);
                form.SetLayerColor(tag, form.lineColorToolStripMenuItem, Color.Green);
                form.SetLayerColor(tag, form.pointColorToolStripMenuItem, Color.Blue);

                Assert.Equal(Color.Red.ColorToUInt(), form.axMap1.get_ShapeLayerFillColor(tag.IntHandler));
                Assert.Equal(Color.Green.ColorToUInt(), form.axMap1.get_ShapeLayerLineColor(tag.IntHandler));
                Assert.Equal(Color.Blue.ColorToUInt(), form.axMap1.get_ShapeLayerPointColor(tag.IntHandler));
                Assert.Equal(Color.Red, tag.FillColor);
                Assert.Equal(Color.Green, tag.LineColor);
                Assert.Equal(Color.Blue, tag.PointColor);
            }
            Directory.Delete(dir, true);
        }
    }
}
