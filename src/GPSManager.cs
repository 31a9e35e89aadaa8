/*
 * Holds the latest checksum-verified NMEA sentence of each handled type. Each is an array with one
 * byte array per field after the type word, and empty fields stay null. SerialPortProcessor
 * assigns whole arrays from its receive thread, and Form1.setCordinate reads GPRMC right after it
 * is set. Each property is null until its first sentence arrives.
 */
namespace MellaRix
{
    public class GPSmanager
    {
        /// <summary>
        /// 緯度，経度，移動方向，移動速度などなどを格納するメンバーをパブリック変数で用意した
        /// </summary>

        public SerialPortProcessor spp;

        /// <summary>
        /// The parser allocates each published array fresh, so a reader keeps a complete sentence
        /// even after a newer one replaces the reference.
        /// </summary>
        private byte[][] gprmc;
        private byte[][] gpgga;
        private byte[][] gpgsa;
        private byte[][] gpgsv;
        private byte[][] gpvtg;
        public byte[][] GPRMC
        {
            get
            {
                return gprmc;
            }
            set
            {
                gprmc = value;
            }
        }
        public byte[][] GPGGA
        {
            get
            {
                return gpgga;
            }
            set
            {
                gpgga = value;
            }
        }
        public byte[][] GPGSA
        {
            get
            {
                return gpgsa;
            }
            set
            {
                gpgsa = value;
            }
        }
        public byte[][] GPGSV
        {
            get
            {
                return gpgsv;
            }
            set
            {
                gpgsv = value;
            }
        }
        public byte[][] GPVTG
        {
            get
            {
                return gpvtg;
            }
            set
            {
                gpvtg = value;
            }
        }
    }
}
