/*
 * Tag for a loaded shapefile node. On top of the handle and name it holds a copy of the attribute
 * table and the fill, line and point colours last chosen through Form1.SetLayerColor. The colours
 * stay Color.Empty until they are set.
 */
using System.Collections.Generic;
using System.Data;

namespace MellaRix
{
    public class ShpTag:NodeTag
    {
       //　変数には上から　DBFファイルに格納されているデータ、シンボルロジー設定用に使用する色情報
    public DataTable dbfTable;
    public System.Drawing.Color FillColor;
    public System.Drawing.Color LineColor;
    public System.Drawing.Color PointColor;
    public List<string[]> AttrList;
    public List<string> FieldList;
    public List<int> IsFieldLabel;

      public ShpTag(int intHandler, string tagName, DataTable dbfTable)
            : base(intHandler, tagName)
        {
            this.dbfTable = dbfTable;
        }
    }
}
