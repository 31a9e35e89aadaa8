// MapWinGIS の MapWinGIS.Shapefile、Table、Field の代役。
// 読み込みは NetTopologySuite.IO.Esri.Shapefile に任せる。
using System;
using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.IO.Esri.Shapefiles.Readers;

namespace MapWinGIS
{
    /// <summary>
    /// Open reads each field name and each record's attribute values into an in-memory Table,
    /// ignoring cBack and dropping the geometry, unlike MapWinGIS, which keeps the shapes; any
    /// exception makes it return false.
    /// </summary>
    public class Shapefile
    {
        private Table table;

        public Table Table
        {
            get
            {
                return table;
            }
        }

        /// <summary>
        /// シェープファイルとそのDBFを読み込む。読めなければfalse。
        /// </summary>
        public bool Open(string ShapefileName, object cBack)
        {
            try
            {
                using (ShapefileReader reader = NetTopologySuite.IO.Esri.Shapefile.OpenRead(ShapefileName))
                {
                    List<Field> fields = reader.Fields.Select(f => new Field(f.Name)).ToList();
                    List<object[]> rows = new List<object[]>();
                    while (reader.Read())
                    {
                        rows.Add(reader.Fields.Select(f => f.Value).ToArray());
                    }
                    table = new Table(fields, rows);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public class Table
    {
        private List<Field> fields;
        private List<object[]> rows;

        public Table(List<Field> fields, List<object[]> rows)
        {
            this.fields = fields;
            this.rows = rows;
        }

        public int NumFields
        {
            get
            {
                return fields.Count;
            }
        }

        public int NumRows
        {
            get
            {
                return rows.Count;
            }
        }

        public Field get_Field(int FieldIndex)
        {
            return fields[FieldIndex];
        }

        public object get_CellValue(int FieldIndex, int RowIndex)
        {
            return rows[RowIndex][FieldIndex];
        }
    }

    public class Field
    {
        private string name;

        public Field(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get
            {
                return name;
            }
        }
    }
}
