/*
 * Reads NMEA 0183 text from a serial port on its own thread and turns checksum-verified $GPRMC,
 * $GPGGA, $GPGSA, $GPGSV and $GPVTG sentences into per-field byte arrays stored in GPSmanager.
 * Start opens the port and launches a foreground thread running ReceiveData, which polls the port
 * and hands every chunk to DataRecieved. Close closes the port, which ends that loop, and then
 * joins the thread. DataRecieved is a byte-by-byte state machine that keeps its state in fields
 * (mode, buffers, running checksum), so a sentence split across reads carries on where it stopped.
 * After a verified RMC it calls Form1.setCordinate on the receive thread.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Threading;



namespace MellaRix
{
    public class SerialPortProcessor
    {
        private string name;  // ポート名
        private int baudRate; //ボーレート
        private Parity parity;// 0:パリティチェックなしの設定。1:すべてのパリティ報告で1個の追加ビットが備わっている。
        private int dataBits; //データビット
        private StopBits stopBits; //ストップビット 0: StopBitsなし。 パリティビットとストップビットありで１セット
        /// <summary>
        /// Becomes true only after Open and the thread start in Start both succeed, and false once
        /// Close has joined the thread.
        /// </summary>
        private bool aliveFlag;  //シリアルポートがオープンしてればTrue

        public delegate void DataReceivedHandler(Byte[] data); //デリゲート  DataReceivedメソッドを引数とする
        /// <summary>
        /// Bound to DataRecieved in the constructor. ReceiveData calls it on the receive thread for
        /// each non-empty read.
        /// </summary>
        private DataReceivedHandler dataReceivedHandler; //デリゲートの宣言
        private SerialPort myPort = null;
        private Thread receiveThread = null;

        /// <summary>
        /// Field slots of the non-GSV sentence being parsed. A new array is allocated at each
        /// sentence's first data comma, so an array already given to GPSmanager is never written
        /// again.
        /// </summary>
        private byte[][] buf;
        /// <summary>
        /// Field slots for a whole GSV set, four per satellite. For example, satellite 5's fields
        /// land at indices 16 to 19.
        /// </summary>
        private byte[][] gsvbuf;
        private enum GP { RMC, GGA, GSA, GSV, VTG }; 
        /// <summary>
        /// Set when the header ends. It picks the buffer size at the first data comma and the
        /// GPSmanager property that state 26 publishes to.
        /// </summary>
        private GP gpmode  = GP.RMC;
        /// <summary>
        /// Bytes of the field being read. A field longer than 128 bytes throws, and the catch in
        /// DataRecieved drops the sentence.
        /// </summary>
        private byte[] temp = new byte[128];
        /// <summary>
        /// Value of the two hex digits after "*", built in states 24 and 25.
        /// </summary>
        private byte checkbuf = 0;

        /// <summary>
        /// Parser state: 0 waits for "$", 1-10 and 14-21 match the header, 22 expects the comma
        /// before the data, 23 and 27 store fields, and 24-26 check the checksum.
        /// </summary>
        private int mode = 0;
        /// <summary>
        /// Index of the slot that receives the current field. It counts data commas, offset per
        /// sentence for GSV.
        /// </summary>
        private int commacount = 0;
        /// <summary>
        /// Satellites in view, taken from the GSV header. Two digits are read, and only 00 to 19
        /// pass.
        /// </summary>
        private int gsvnumber = 0;
        /// <summary>
        /// True while a GSV set is being collected in gsvbuf. Once false, the rest of that set is
        /// skipped.
        /// </summary>
        private bool gsvflag = false;
        private int gsvtotalsentence = 0;
        private int gsvsentencenumber = 0;
        private int gsvlastsentence = 0; //チェックサムが合った直前のGSVの回数

        /// <summary>
        /// Bytes held in temp for the current field. A value of 0 at a delimiter means an empty
        /// field, whose slot stays null.
        /// </summary>
        private int wlocation = 0;

        /// <summary>
        /// XOR of every byte after "$" up to, but not including, "*", which is how NMEA defines the
        /// checksum.
        /// </summary>
        private byte checksum = 0;

        public GPSmanager GPSm;
        public Form1 form1;

        /***  変数nameのPublic Propertyの定義 ***/
        public string PortName
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

       /*** 変数 baudRate のPublic Propertyの定義  ***/
        public int BaudRate
        {
            get
            {
                return baudRate;
            }
            set
            {
                baudRate = value;
            }
        }

        /*** 変数parity のPublic Propertyの定義 ***/
        public Parity Parity
        {
            get
            {
                return parity;
            }
            set
            {
                parity = value;
            }
        }


        /**** 変数dataBits のPublic Propertyの定義  ***/
        public int DataBits
        {
            get
            {
                return dataBits;
            }
            set
            {
                dataBits = value;
            }
        }


         /*** 変数stopBits のPublic Propertyの定義  ***/
        public StopBits StopBits 
        {
            get
            {
                return stopBits;
            }
            set
            {
                stopBits = value;
            }
        }
       /*** 変数aliveFlagのPublic Propertyの定義 ***/
        public bool AliveFlag
        {
            get
            {
                return aliveFlag;
            }
            set
            {
                aliveFlag = value;
            }
        }
  

        /***　コンストラクタの定義　 ***/
        public SerialPortProcessor(GPSmanager GPSm, Form1 form1)
        {
            AliveFlag = false;
            this.GPSm = GPSm;
            this.form1 = form1;
            dataReceivedHandler = new SerialPortProcessor.DataReceivedHandler(DataRecieved);
        }


        /**COMポートを開くスレッドを作成 **/
        public void Start()
        {
            // Only these two are reset; mode 0 makes the parser wait for a fresh "$" on the new
            // connection.
            gsvflag = false;
            mode = 0;
            myPort = new SerialPort(PortName, BaudRate, Parity, DataBits, StopBits);
            // If Open throws, the exception reaches the caller before any thread starts, and
            // AliveFlag stays false.
            myPort.Open();
            receiveThread = new Thread(new ParameterizedThreadStart(ReceiveWork));
            // The instance itself is the thread argument, and ReceiveWork casts it back.
            receiveThread.Start(this);
            AliveFlag = true;
        }

        public static void ReceiveWork(Object target)
        {
            // 引数にはSerialPortProcessor型を指定する
            SerialPortProcessor connection = target as SerialPortProcessor;
            // Runs the receive loop on this new thread until the port closes.
            connection.ReceiveData();
        }

        public void WriteData(Byte[] buffer)
        {
            myPort.Write(buffer, 0, buffer.Length);
        }
       
        /*** 指定されたCOMポートからデータを受信するメソッドdataReceivedHandlerイベントを起こす  ***/
        public void ReceiveData()
        {
            // Without a successful Start there is no port, and the thread returns at once.
            if (myPort == null)
            {
                return;
            }
           
            do
            {
                try
                {
                    // Takes exactly the bytes available at this moment. When none are waiting, n
                    // is 0, nothing is read and the loop polls again at once.
                    int n = myPort.BytesToRead;
                    byte[] buffer = new byte[n];
                    int total = 0;
                    while (total < n)
                    {
                        // Read may return fewer bytes than asked for, so the loop continues until
                        // all n bytes are in the buffer.
                        int count = myPort.Read(buffer, total, n - total);
                        total += count;
                    }
                    if (n > 0)
                    {
                        dataReceivedHandler(buffer);
                    }
                }
                catch (System.IO.IOException e)
                {
                    //IOException(入出力例外の発生時）はメッセージ表示のみ。
                    Console.WriteLine(e.Message);
                    Console.WriteLine(e.StackTrace);
                }
                catch (System.InvalidOperationException e)
                {
                    //InvalidOperationException(要求された操作。 ポートが閉じているために、読み取れませんで実行できないとき）もメッセージ表示のみ。
                    Console.WriteLine(e.Message);
                    Console.WriteLine(e.StackTrace);
                }
            } while (myPort.IsOpen);  //ポートが閉じられるまでループ
              
                       
        }
       
     /*** 指定されたCOMポートを閉じて、受信用スレッドを終了させるメソッド　***/
        public void Close()
        {
            // Does nothing if Start never ran. Closing the port first makes the loop's IsOpen test
            // fail, so Join can return; Join blocks the caller until the thread ends.
            if (receiveThread != null && myPort != null)
            {
                myPort.Close();
                receiveThread.Join();
                AliveFlag = false;
            }

        }

        /// <summary>
        /// Moves to toMode and folds the accepted byte into the checksum. Every header byte after
        /// "$" passes through here, including the GSV header commas and digits.
        /// </summary>
        private void Accept(int toMode, byte inData)
        {
            mode = toMode;
            checksum ^= inData;
        }
        /*** ASCII文字列でデータが送られてくるのでバイナリデータに変換***/
        private byte Convert(byte inData)
        {
            if (inData > 0x3A)
                return (byte)(inData - 0x41 + 0xA);
            else
                return (byte)(inData - 0x30);
        }
        /*** 受け取ったバイナリデータをGPSmの各変数に渡す ***/
        private void DataRecieved(byte[] data)
        {
            //Byte[]型のdata配列から一要素ずつ取り出してfor 文で回します
            for (int i = 0; i < data.Length; i++) // Byte[]のデータを手分けして受け取ってくるので、毎回初期化しない様にする。
            {
                // Any exception on a byte lands in the catch below, which drops the sentence.
                // Examples are a non-empty field beyond the slots of buf or gsvbuf, or a field of
                // more than 128 bytes.
                try{
                switch (mode)
                {
                    case 0: //０入力の場合、何もせず状態維持
                       // Only state 0 looks for "$". The checksum starts with the byte after it.
                       if (data[i] == 0x24) //0x24 "$" ならば  
 
                           {
                               wlocation = 0;
                               mode = 1; //データ判定状態遷移　次は"G"モード
                               checksum = 0;
                               
                           }
                        break;
                    case 1: //Gにデータよる状態遷移
                       if (data[i] == 0x47) //0x47 "G"  ならば
                       {
                           Accept(2, data[i]); //データ判定状態遷移　次は"P"モード

                       }
                       else
                       {
                           mode = 0; //上記のいずれにも当てはまらなければモードを初期に戻す。 
                       }
                        break;
                    case 2: //Pによる状態遷移
                        if (data[i] == 0x50) //0x50 "P" ならば
                        {
                            Accept(3, data[i]); //データ判定状態遷移　次は"R","G","V"いずれかのモード

                        }
                        else
                        {
                            mode = 0; //上記のいずれにも当てはまらなければモードを初期に戻す。
                        }
                        break;
                    // The fourth letter picks the family: R leads to RMC, G leads to GGA, GSA or
                    // GSV, and V leads to VTG.
                    case 3: // "R"or"G"or"V"による状態遷移 いずれでも無ければmodeを初期に戻す。
                        switch (data[i])
                        {
                            case 0x52://0x52 "R" ならば
                                
                                Accept(4, data[i]);                               

                                break;

                            case 0x47://0x47 "G" ならば

                                Accept(6, data[i]);                                 

                                break;

                            case 0x56://0x56 "V" ならば

                                Accept(9, data[i]);                                 

                                break;

                            default:
                                mode = 0; //上記のいずれにも当てはまらなければモードを初期に戻す。
                                break;

                        }
                        break;
                    case 4: //"M"による状態遷移
                        if (data[i] == 0x4D) //0x4D "M" ならば
                        {
                            Accept(5, data[i]); //データ判定状態遷移　次は"C"モード


                        }
                        else
                        {
                            mode = 0; //上記のいずれにも当てはまらなければモードを初期に戻す。
                        }
                        break;
                    case 5: //"C"による状態遷移
                        if (data[i] == 0x43) //0x43 "C" ならば
                        {
                            // States 5, 7, 8 and 10 end the header and set gpmode. State 22 then
                            // requires the comma that opens the data.
                            Accept(22, data[i]);
                            gpmode = GP.RMC;

                        }
                        else
                        {
                            mode = 0; //上記のいずれにも当てはまらなければモードを初期に戻す。
                        }
                        break;
                    case 6: //"G"or"S"による状態遷移 いずれでも無ければmodeを初期に戻す。
                        switch (data[i])
                        {
                            case 0x47://0x47 "G" ならば

                                Accept(7, data[i]);
                                break;

                            case 0x53://0x53 "S" ならば

                                Accept(8, data[i]);
                                break;

                            default:
                                mode = 0; //上記のいずれにも当てはまらなければモードを初期に戻す。
                                break;

                        }
                        break;
                    case 7: //"A"による状態遷移
                        if (data[i] == 0x41) //0x41 "A" ならば
                        {
                            Accept(22, data[i]);
                            gpmode = GP.GGA;

                        }
                        else
                        {
                            mode = 0; //上記のいずれにも当てはまらなければモードを初期に戻す。
                        }
                        break;
                    case 8: //"A"or"V"による状態遷移 いずれでも無ければmodeを初期に戻す。
                        switch (data[i])
                        {
                            case 0x41://0x41 "A" ならば

                                Accept(22, data[i]);
                                gpmode = GP.GSA;
                                break;

                            case 0x56://0x56 "V" ならば

                                // GSV passes through states 14-21 to read its three header numbers
                                // before reaching 22. For example, "$GPGSV,3,2,11," gives total 3,
                                // number 2 and 11 satellites.
                                Accept(14, data[i]); 
                                gpmode = GP.GSV;
                                break;

                            default:
                                mode = 0; //上記のいずれにも当てはまらなければモードを初期に戻す。
                                break;

                        }
                        break;

                    case 9: //"T"による状態遷移
                        if (data[i] == 0x54) //0x54 "T" ならば
                        {
                            Accept(10, data[i]);
                        }
                        else
                        {
                            mode = 0; //上記のいずれにも当てはまらなければモードを初期に戻す。
                        }
                        break;
                    case 10: //"G"による状態遷移
                        if (data[i] == 0x47) //0x47 "G" ならば
                        {
                            Accept(22, data[i]);
                            gpmode = GP.VTG;
                        }
                        else
                        {
                            mode = 0; //上記のいずれにも当てはまらなければモードを初期に戻す。
                        }
                        break;
                    case 14: //","による状態遷移
                        if (data[i] == 0x2C) //0x2C "," ならば
                        {
                            Accept(16, data[i]);
                        }
                        else
                        {
                            mode = 0; //上記のいずれにも当てはまらなければモードを初期に戻す。
                        }
                        break;
                    case 16: //"V"の総数による状態遷移
                       // Total sentences in the set. Only 1, 2 or 3 is accepted; any other byte
                       // drops the sentence.
                       switch(data[i])
                        {
                           case 0x31://0x31 "1" ならば

                                gsvtotalsentence = 1;
                                Accept(17, data[i]);
                                break;

                           case 0x32://0x32 "2" ならば

                                gsvtotalsentence = 2;
                                Accept(17, data[i]);
                                break;

                           case 0x33://0x33 "3" ならば

                                gsvtotalsentence = 3;
                                Accept(17, data[i]);
                                break;

                           default:
                                 mode = 0; //上記のいずれにも当てはまらなければモードを初期に戻す。
                                break;
                        }
                        break;
                    case 17: //","による状態遷移
                        if (data[i] == 0x2C) //0x2C "," ならば
                        {
                            Accept(18, data[i]);
                        }
                        else
                        {
                            mode = 0; //上記のいずれにも当てはまらなければモードを初期に戻す。
                        }
                        break;

                    case 18: //"V"の回数による状態遷移次
                        // Position of this sentence in its set, also limited to 1 to 3.
                        switch (data[i])
                        {
                            case 0x31://0x31 "1" ならば

                                gsvsentencenumber = 1;
                                Accept(19, data[i]);
                                break;

                            case 0x32://0x32 "2" ならば

                                gsvsentencenumber = 2;
                                Accept(19, data[i]);
                                break;

                            case 0x33://0x33 "3" ならば

                                gsvsentencenumber = 3;
                                Accept(19, data[i]);
                                break;

                            default:
                                mode = 0; //上記のいずれにも当てはまらなければモードを初期に戻す。
                                break;
                        }
                        break;
                    case 19: //","による状態遷移
                        if (data[i] == 0x2C) //0x2C "," ならば
                        {
                            Accept(20, data[i]);
                        }
                        else
                        {
                            mode = 0; //上記のいずれにも当てはまらなければモードを初期に戻す。
                        }
                        break;
                    case 20: //"V"による状態遷移　10桁目
                        // gsvnumber is rebuilt for each sentence. The tens digit must be 0 or 1,
                        // so "12" gives 10 + 2 = 12.
                        gsvnumber = 0;
                        if ((data[i] == 0x30) || (data[i] == 0x31))
                        {
                            gsvnumber += (data[i] - 0x30) * 10; 
                            Accept(21, data[i]);
                        }
                        else
                        {
                           mode = 0;
                        }
                        break;
                    case 21: //１桁目
                        if ((0x30 <= data[i]) && (data[i] <= 0x39))
                        {
                            gsvnumber += data[i] - 0x30;
                            Accept(22, data[i]);
                        }
                        else
                        {
                            mode = 0;
                        }
                        break;

                    case 22: //","による状態遷移
                        if (data[i] == 0x2C) //0x2C "," ならば
                        {
                            // The comma that opens the data counts in the checksum. Field indices
                            // restart at 0.
                            Accept(23, data[i]);
                            commacount = 0;
                            wlocation = 0;
                            switch (gpmode)
                            {

                                case GP.RMC:
                                    // Slot counts are fixed per type: 12 for RMC, 14 for GGA, 17
                                    // for GSA and 9 for VTG. A sentence with more fields throws at
                                    // its first non-empty extra field.
                                    buf = new byte[12][];
                                    break;
                                case GP.GGA:
                                    buf = new byte[14][];
                                    break;
                                case GP.GSA:
                                    buf = new byte[17][];
                                    break;
                                case GP.GSV:
                                    // Only sentence 1 allocates gsvbuf and opens the set; later
                                    // sentences add to it only when the one before passed its
                                    // checksum, else the set is closed. Example: 12 satellites
                                    // give 48 slots.
                                    if (gsvsentencenumber == 1)
                                    {
                                        gsvbuf = new byte[4 * gsvnumber][];
                                        gsvflag = true;
                                        gsvlastsentence = 0;
                                    }
                                    else if (gsvsentencenumber != gsvlastsentence + 1)
                                    {
                                        gsvflag = false;
                                    }
                                    // Each sentence carries four satellites of four fields, so
                                    // sentence k starts at slot 16*(k-1). Sentence 3 of a
                                    // 12-satellite set fills slots 32 to 47.
                                    commacount = (gsvsentencenumber - 1) * 8*2;
                                    // Overrides the 23 that Accept set, so the data goes to gsvbuf
                                    // through state 27.
                                    mode = 27;
                                    break;
                                case GP.VTG:
                                    buf = new byte[9][];
                                    break;
                           }
                            
                        }
                        else
                        {
                            mode = 0; //上記のいずれにも当てはまらなければモードを初期に戻す。
                        }
                        break;

                   

                    case 23: //所期値、数字、"."によるデータ格納
                        switch (data[i])
                        {
                            case 0x2C: //0x2C "," ならば（区切り文字のため、格納しない。）

                                // An empty field leaves its slot null. The comma still counts and
                                // moves on to the next slot.
                                if (wlocation != 0)
                                {
                                    buf[commacount] = new byte[wlocation];
                                    for (int j = 0; j < wlocation; j++)
                                    {
                                        buf[commacount][j] = temp[j];
                                    }
                                }

                                checksum ^= data[i];
                                commacount++;
                                wlocation = 0;

                                break;
                            // "*" is left out of the checksum. The last field is saved here
                            // because no comma follows it.
                            case 0x2A://0x2A "*" ならば（区切り文字のため、格納しない。）

                                if (wlocation != 0)
                                {
                                    buf[commacount] = new byte[wlocation];
                                    for (int j = 0; j < wlocation; j++)
                                    {
                                        buf[commacount][j] = temp[j];
                                    }
                                }

                                mode = 24;
                                break;
                            default:

                                checksum ^= data[i];
                                temp[wlocation] = data[i];
                                wlocation++;
                                break;

                        }
                        break;

                    case 24: //２桁目の1バイト目
                        // checkbuf restarts for each sentence. Only upper-case hex digits are
                        // accepted, so "*4f" drops the sentence.
                        checkbuf = 0;
                        if ((0x30 <= data[i]) && (data[i] <= 0x39))
                        {
                            // The first digit is the high nibble: "*4F" gives 4*16 + 15 = 79 =
                            // 0x4F.
                            checkbuf += (byte)((data[i] - 0x30) * 0x10);
                            mode = 25;
                        }
                        else if ((0x41 <= data[i]) && (data[i] <= 0x46))
                        {
                            checkbuf += (byte)((data[i] - 0x41 +0xA) * 0x10);
                            mode = 25;

                        }
                        else
                        {
                            mode = 0;
                        }

                        break;

                    case 25://２桁目の2バイト目

                        if ((0x30 <= data[i]) && (data[i] <= 0x39))
                        {

                            checkbuf +=(byte)(data[i] - 0x30);

                            mode = 26;
                        }

                        else if ((0x41 <= data[i]) && (data[i] <= 0x46))
                        {
                            checkbuf += (byte)((data[i] - 0x41+0xA));
                            mode = 26;

                        }
                        else
                        {
                            mode = 0;
                        }

                        break;
                    case 26:
                        // Runs on the byte that follows the two hex digits, normally the carriage
                        // return, whatever its value. So a sentence is published only once that
                        // next byte arrives.
                        if (checksum == checkbuf)
                        {
                            switch (gpmode)
                            {

                                case GP.RMC:
                                    // buf is published before setCordinate reads it on this same
                                    // thread. The next sentence allocates a new buf.
                                    GPSm.GPRMC = buf;
                                    form1.setCordinate();
                                    break;
                                case GP.GGA:
                                    GPSm.GPGGA = buf;
                                    break;
                                case GP.GSA:
                                    GPSm.GPGSA = buf;
                                    break;
                                case GP.VTG:
                                    GPSm.GPVTG = buf;
                                    break;
                                case GP.GSV:

                                    // A set is published only when its last sentence passes the
                                    // checksum; a set with a sentence missed or failed never
                                    // reaches GPGSV.
                                    gsvlastsentence = gsvsentencenumber;
                                    if (gsvflag == true && gsvtotalsentence == gsvsentencenumber)
                                    {
                                        gsvflag = false;
                                        GPSm.GPGSV = gsvbuf;
                                    }
                                    break;

                            }
                        }
                        else if (gpmode == GP.GSV)
                        {
                            gsvflag = false; //チェックサム違いのGSVは組を閉じる
                        }
                        // Every outcome goes back to waiting for "$".
                        mode = 0;
                        break;

                    case 27: //所期値、数字、"."によるGPGSVデータ格納
                        // With the set closed, this sentence is abandoned by returning to state 0,
                        // and its checksum is never checked.
                        if (gsvflag == true)
                        {
                            switch (data[i])
                            {
                                case 0x2C: //0x2C "," ならば（区切り文字のため、格納しない。）

                                    if (wlocation != 0)
                                    {
                                        gsvbuf[commacount] = new byte[wlocation];
                                        for (int j = 0; j < wlocation; j++)
                                        {
                                            gsvbuf[commacount][j] = temp[j];
                                        }
                                    }

                                    checksum ^= data[i];
                                    commacount++;
                                    wlocation = 0;

                                    break;
                                case 0x2A://0x2A "*" ならば（区切り文字のため、格納しない。）

                                    if (wlocation != 0)
                                    {
                                        gsvbuf[commacount] = new byte[wlocation];
                                        for (int j = 0; j < wlocation; j++)
                                        {
                                            gsvbuf[commacount][j] = temp[j];
                                        }
                                    }

                                    mode = 24;
                                    break;
                                
                                default:

                                    checksum ^= data[i];
                                    temp[wlocation] = data[i];
                                    wlocation++;
                                    break;

                            }
                        }
                        else
                        {
                            mode = 0;
                        }
                        break;


                    default:
                        // Any state number not listed above restarts the search for "$".
                        mode = 0;
                        break;

                }
                } catch {
                    // A failing byte resets the parser to wait for "$" and closes any GSV set. The
                    // remaining bytes of the broken sentence are ignored until the next "$".
                    mode = 0;
                    gsvflag = false;
                
                }
            }
        }
    }
}
