using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Device.Location;
using MapWinGIS;

namespace MellaRix
{
    /// <summary>
    /// Passes text, unlike SerialPortProcessor.DataReceivedHandler, which passes raw bytes.
    /// </summary>
    public delegate void StringReceivedHandler(String str);  //デリゲート名　引数に受け取ったバイナリデータをString型で数値化する


    
}
