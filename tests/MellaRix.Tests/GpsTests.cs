/*
 * Drives Form1 over two linked pseudo-terminals made by socat. The fixture opens one end at 4800
 * baud, 8N1, as the GPS device, and the form connects to the other end. Each test writes NMEA
 * sentences into the device end and polls with WaitFor, which pumps the UI message loop, until the
 * form's GPSmanager or status label changes. The tests then check the map extents, the parsed
 * fields and GSV sets, and that bytes written by the form reach the device.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MapWinGIS;
using Xunit;

namespace MellaRix.Tests
{
    /// <summary>
    /// socat の疑似端末の組（LD_PRELOAD に stubs/gps/ptyioctl.so が要る）と、その片方に接続した Form1
    /// </summary>
    public sealed class GpsFixture : IDisposable
    {
        private Process socat;
        /// <summary>
        /// A fresh random folder per fixture holds the two symlinks socat creates, so fixtures do
        /// not share port names; Dispose deletes it recursively.
        /// </summary>
        private string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        public SerialPort Device;
        public Form1 Form;

        public GpsFixture()
        {
            Directory.CreateDirectory(dir);
            // raw,echo=0 makes each pty pass bytes unchanged and not echo them back, and link=
            // puts a symlink at Port and at dir/device.
            socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + Port + " pty,raw,echo=0,link=" + dir + "/device") { UseShellExecute = false });
            // socat starts asynchronously, so the links may not exist yet; opening the device
            // before they appear would fail.
            WaitFor(() => File.Exists(Port) && File.Exists(dir + "/device"));
            Device = new SerialPort(dir + "/device", 4800, Parity.None, 8, StopBits.One);
            // A 5000 ms timeout makes ReadLine throw instead of blocking forever if nothing
            // arrives.
            Device.ReadTimeout = 5000;
            Device.Open();
            Form = new Form1();
            Form.Show();
        }

        public string Port
        {
            get
            {
                // The end the form connects to, as opposed to dir/device, which Device holds.
                return dir + "/port";
            }
        }

        public void Send(string text)
        {
            Device.Write(text);
        }

        /// <summary>
        /// UIスレッドのメッセージを処理しながら条件を待つ
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            // Each round asserts that under 10 s have passed, so a stuck condition fails with
            // "timed out", and then pumps pending UI-thread messages so queued form updates can
            // run before the next check.
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < 10000, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public void Dispose()
        {
            // The form and the device end are closed before socat is killed, and socat is waited
            // for before its link folder is deleted.
            Form.Close();
            Form.Dispose();
            Device.Close();
            socat.Kill();
            socat.WaitForExit();
            Directory.Delete(dir, true);
        }
    }

    public class GpsTests
    {
        /// <summary>
        /// Converts a parsed field to ASCII text, passing null through so empty fields can be
        /// checked with Assert.Null.
        /// </summary>
        private static string Slot(byte[] field)
        {
            return field == null ? null : Encoding.ASCII.GetString(field);
        }

        [Fact]
        public void RmcCentresMapAndShowsPosition()
        {
            using (GpsFixture gps = new GpsFixture())
            {
                gps.Form.Connect(gps.Port, 4800, 8);
                Assert.True(gps.Form.spp.AliveFlag);
                gps.Send("$GPRMC,031519.00,A,3606.2264875,N,14005.2713025,E,0.0,0.0,131226,,,A*5F\r\n");
                // A non-empty label shows that the RMC sentence has been handled.
                GpsFixture.WaitFor(() => gps.Form.toolStripStatusLabel1.Text != "");

                Extents extents = (Extents)gps.Form.axMap1.Extents;
                // The map centre has the transform's y as its X and the transform's x as its Y, so
                // easting is drawn across and northing up.
                Assert.Equal(22916.2436, (extents.xMin + extents.xMax) / 2, 0.001);
                Assert.Equal(11543.6883, (extents.yMin + extents.yMax) / 2, 0.001);
                Assert.Contains("11543.688", gps.Form.toolStripStatusLabel1.Text);
                Assert.Contains("22916.244", gps.Form.toolStripStatusLabel1.Text);

                // チェックサムが違う文は捨てられる（後のVTGが届くまで待って確かめる）
                gps.Form.toolStripStatusLabel1.Text = "";
                gps.Send("$GPRMC,031519.00,A,3606.2264875,N,14005.2713025,E,0.0,0.0,131226,,,A*5E\r\n");
                gps.Send("$GPVTG,0.0,T,,M,0.0,N,0.0,K,A*0D\r\n");
                GpsFixture.WaitFor(() => gps.Form.GPSm.GPVTG != null);
                // Runs any label update still queued before the label is checked.
                Application.DoEvents();
                Assert.Equal("", gps.Form.toolStripStatusLabel1.Text);

                gps.Form.Disconnect();
                Assert.False(gps.Form.spp.AliveFlag);
            }
        }

        [Fact]
        public void ParsesFieldsIntoGpsManager()
        {
            using (GpsFixture gps = new GpsFixture())
            {
                gps.Form.Connect(gps.Port, 4800, 8);
                // 2回に分けて届いた文も続きから読む
                gps.Send("$GPGGA,031519.00,3606.2264875,N,14005.27");
                Thread.Sleep(300);
                gps.Send("13025,E,1,08,0.9,25.0,M,39.0,M,,*54\r\n");
                gps.Send("$GPGSA,A,3,04,05,09,12,17,20,25,29,,,,,1.8,0.9,1.5*35\r\n");
                gps.Send("$GPVTG,0.0,T,,M,0.0,N,0.0,K,A*0D\r\n");
                GpsFixture.WaitFor(() => gps.Form.GPSm.GPGGA != null && gps.Form.GPSm.GPGSA != null && gps.Form.GPSm.GPVTG != null);

                GPSmanager m = gps.Form.GPSm;
                // Slots count the comma fields after the sentence name from 0 and stop before '*'.
                // In GGA, 3 is the longitude and 10 the geoid height, and the empty field 12 gives
                // null. In GSA, 9 is the eighth satellite and 10 the first empty slot. In VTG, 2
                // is empty and 8 is the mode.
                Assert.Equal("14005.2713025", Slot(m.GPGGA[3]));
                Assert.Equal("39.0", Slot(m.GPGGA[10]));
                Assert.Null(m.GPGGA[12]);
                Assert.Equal("29", Slot(m.GPGSA[9]));
                Assert.Null(m.GPGSA[10]);
                Assert.Equal("1.5", Slot(m.GPGSA[16]));
                Assert.Null(m.GPVTG[2]);
                Assert.Equal("A", Slot(m.GPVTG[8]));
            }
        }

        [Fact]
        public void PublishesOnlyWholeGsvSets()
        {
            const string gsv1 = "$GPGSV,2,1,08,04,40,083,46,05,17,308,41,09,07,344,39,12,22,228,45*7B\r\n";
            const string gsv2 = "$GPGSV,2,2,08,17,55,120,44,20,33,045,42,25,12,190,38,29,64,275,47*7C\r\n";
            const string three1 = "$GPGSV,3,1,09,04,40,083,46,05,17,308,41,09,07,344,39,12,22,228,45*7B\r\n";
            const string three2 = "$GPGSV,3,2,09,17,55,120,44,20,33,045,42,25,12,190,38,29,64,275,47*7C\r\n";
            const string three3 = "$GPGSV,3,3,09,31,18,150,40*4B\r\n";
            using (GpsFixture gps = new GpsFixture())
            {
                gps.Form.Connect(gps.Port, 4800, 8);
                // A lone second part with no first part must not be published.
                gps.Send(gsv2);
                // 途中の文がチェックサム違いの組、途中の文が欠けた組
                gps.Send(three1 + three2.Replace("*7C", "*7D") + three3 + three1 + three3);
                // The VTG is handled after all the GSV sentences before it, so once GPVTG is set
                // the broken sets have all been seen.
                gps.Send("$GPVTG,0.0,T,,M,0.0,N,0.0,K,A*0D\r\n");
                GpsFixture.WaitFor(() => gps.Form.GPSm.GPVTG != null);
                Assert.Null(gps.Form.GPSm.GPGSV);

                gps.Send(gsv1 + gsv2);
                GpsFixture.WaitFor(() => gps.Form.GPSm.GPGSV != null);
                byte[][] gsv = gps.Form.GPSm.GPGSV;
                // Two sentences with four satellites each, and four values per satellite, give 32
                // slots. The leading total, index and count fields are not stored.
                Assert.Equal(32, gsv.Length);
                Assert.Equal(new[] { "04", "40", "083", "46" }, new[] { Slot(gsv[0]), Slot(gsv[1]), Slot(gsv[2]), Slot(gsv[3]) });
                Assert.Equal(new[] { "29", "64", "275", "47" }, new[] { Slot(gsv[28]), Slot(gsv[29]), Slot(gsv[30]), Slot(gsv[31]) });
            }
        }

        [Fact]
        public void WriteDataReachesDevice()
        {
            using (GpsFixture gps = new GpsFixture())
            {
                gps.Form.Connect(gps.Port, 4800, 8);
                // SerialPort.ReadLine stops at '\n', its default NewLine, so the '\r' left at the
                // end is trimmed.
                gps.Form.spp.WriteData(Encoding.ASCII.GetBytes("$PMTK\r\n"));
                Assert.Equal("$PMTK", gps.Device.ReadLine().TrimEnd('\r'));
            }
        }

        [Fact]
        public void StartOnMissingPortThrows()
        {
            using (GpsFixture gps = new GpsFixture())
            {
                // An absent device path makes Connect throw, and the form must not be left marked
                // as connected.
                Assert.ThrowsAny<Exception>(() => gps.Form.Connect("/dev/no-such-gps", 4800, 8));
                Assert.False(gps.Form.spp.AliveFlag);
            }
        }
    }
}
