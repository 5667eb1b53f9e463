/*
 * Models the magnitude response of a transceiver's Rx decimation chain and Tx interpolation chain
 * from profile filter files. Rx_OpenFileForData or Tx_OpenFileForData first loads stage factors,
 * rates, gains and FIR taps into fields. Rx_DigitalFilters or Tx_DigitalFilters then loads fixed
 * coefficient files, pushes a unit impulse through each enabled stage by zero-stuffing and
 * convolution, and takes the FFT of the result as a dB spectrum. That spectrum is multiplied bin
 * by bin with analog models (an RC single pole plus either an ADC transfer function or a
 * Butterworth filter and DAC sinc) into Composite, from which passband ripple and the −3 dB
 * frequency are derived. All intermediate buffers and outputs are instance fields shared by both
 * chains, so results reflect the most recent run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using AdiCmdServerClient;

namespace DigitalFilter
{
    /// <summary>
    /// Holds both chains' settings and working buffers as instance fields, so one instance runs one
    /// chain at a time; Rx and Tx runs share deltaF, Real, JW_Array, Composite and the output
    /// values, which therefore describe whichever run finished last.
    /// </summary>
    public class DigFilter
    {
        // Rx Input variables
        double     dacDataRate;
        double     txbbf3dbCorner = 0;
        /// <summary>
        /// Rate in MHz at the ADC end of the Rx model, computed by Rx_CalculateConvolutedArray and
        /// then read by ComplexFFT and GetADCStf.
        /// </summary>
        double     adcDataRate = 0;
        /// <summary>
        /// Capacitance that places the Rx RC model corner at RXTIA_3dBCORNER when paired with the
        /// 1.1e3 resistor value.
        /// </summary>
        double     ctia = 0;
        double     txfirInputRate = 0;
        /// <summary>
        /// In MHz; Tx_CompoundArray uses it for the DAC RC model only when it exceeds a fixed
        /// threshold.
        /// </summary>
        double     dacFilter3dBCorner = 0;
        List<double> txfirArray = new List<double>();
        string     rxfirGain = null;
        /// <summary>
        /// Rx FIR output rate in MHz from the file or profile, adjusted by DDC mode; the starting
        /// value that Rx_CalculateConvolutedArray multiplies up to adcDataRate.
        /// </summary>
        double      rxfirOutputRate = 0;
        /// <summary>
        /// Whole MHz, truncated by integer division in Rx_OpenFileForData.
        /// </summary>
        int        rxrfBw = 0;

        //lists
        List<double> rxhalfBand1 = new List<double>();
        /// <summary>
        /// Second Rx half-band coefficients, loaded from the wide or narrow file depending on
        /// enableHb2Wide.
        /// </summary>
        List<double> rxhalfBand2 = new List<double>();
        List<double> rxhalfBand3 = new List<double>();
        List<double> rxdecimate5 = new List<double>();
        /// <summary>
        /// RXFIR_ARRAY taps after scaling by the power of two chosen from RXFIR_GAIN.
        /// </summary>
        List<double> rxfirPower = new List<double>();
        /// <summary>
        /// Scratch buffer for the zero-stuffed input of the stage being convolved; cleared before
        /// each reuse because UpSample appends.
        /// </summary>
        List<double> rxfirList = new List<double>();

        //lists
        List<double> rxfirInput = new List<double>();
        List<double> rxfirStageOutput = new List<double>();
        List<double> rxhalfBand1StageOutput = new List<double>();
        /// <summary>
        /// Impulse response at the ADC end of the Rx model, filled either by the DEC5 branch or by
        /// the RHB2 then RHB3 branch.
        /// </summary>
        List<double> rxdec5StageOutput = new List<double>();
        List<double> rxhalfBand2StageOutput = new List<double>();
        /// <summary>
        /// Raw FIR taps as read from the file, before gain scaling.
        /// </summary>
        List<double> rxfirArray = new List<double>();

        // Tx Input variables
        List<double>    txfirInput = new List<double> { 1 };

        //lists
        List<double> txhalfband1 = new List<double>();
        List<double> txhalfband2 = new List<double>();
        List<double> txhalfband3 = new List<double>();
        List<double> txInt5 = new List<double>();
        /// <summary>
        /// TXFIR_ARRAY taps after scaling by the power of two chosen from TXFIR_GAIN.
        /// </summary>
        List<double> txfirPower = new List<double>();

        //lists
        List<double> txfirStageOutput = new List<double>();
        List<double> txhalfband1StageOutput = new List<double>();
        List<double> txhalfband2StageOutput = new List<double>();
        /// <summary>
        /// Final Tx impulse response whichever branch runs; ComplexFFT reads it and it is divided
        /// in place by the total interpolation factor.
        /// </summary>
        List<double> txhalfband3StageOutput = new List<double>();
        List<double> txInt5StageOutput = new List<double>();
        /// <summary>
        /// Scratch buffer for zero-stuffed stage input, cleared before each UpSample because
        /// UpSample appends.
        /// </summary>
        List<double> txfirList = new List<double>();

        //FFT
        double deltaF = 0;

        // Outputs
        double threedBFreq = 0;
        /// <summary>
        /// Half the RF bandwidth, integer-halved, in MHz.
        /// </summary>
        double profilePassband = 0;
        double passbandRipple = 0;
        double gainDC = 0;
        /// <summary>
        /// Not reset per run: when no bin falls below the −3 dB threshold, Calculate3dBFrequency
        /// keeps the index from an earlier call (or 0).
        /// </summary>
        int threedBIndex = 0;
        double threeDBYAxis = 0;
        
        //Common Variables
        double transmitChannel = 0;
        double dacDIV = 0;
        /// <summary>
        /// Preallocated to 16384 because ButterWorth writes into DAC by index without allocating;
        /// Tx_CompoundArray then rewrites it in place.
        /// </summary>
        double[] dacArray = new double[16384];
        byte transmitHalfBand1 = 0;
        byte transmitHalfBand2 = 0;
        byte transmitHalfBand3 = 0;
        byte transmitInt5 = 0;
        string txfirGain = null;

        double receiveChannel = 0;
        double adcDIV = 0;
        /// <summary>
        /// Private and never assigned by any method here, so it stays 0 and Rx_CalcDec5Coeff loads
        /// the standard Dec5 file.
        /// </summary>
        int enableDec5Hr = 0;
        /// <summary>
        /// 1 selects the wide RHB2 coefficients; read from the file for built-in profiles, or set
        /// to 0 only for LTE custom profiles.
        /// </summary>
        int enableHb2Wide = 0;

        byte dec5 = 0;
        byte receiveHalfBand1 = 0;
        byte rxfirDecimation = 0;

        /// <summary>
        /// Set by ComplexFFT to −sampleRate/2, the left edge of the centred frequency axis.
        /// </summary>
        double resultSampleRate = 0;
        double rxtia3dBCorner = 0;
        byte   txfirInterpolation = 0;
        int    txrfBW = 0;

        /// <summary>
        /// Shared buffer: ComplexFFT leaves the half-swapped dB spectrum here, and Tx_CompoundArray
        /// later overwrites it with the linear unswapped spectrum.
        /// </summary>
        double[] imaginaryData;
        double[] realArray;
        double[] jwarray;
        double[] getAdcArray;
        double[] compositeArray;
        double[] sincArray;
        
        /// <summary>
        /// Singleton used only to log exceptions caught while reading profile filter files.
        /// </summary>
        TaliseApiCommands.Api apiCalls = TaliseApiCommands.Api.Instance;
        
        /// <summary>
        /// After Tx_DigitalFilters, holds the DAC sinc times analog response in dB per bin.
        /// </summary>
        public double[] DAC
        {
            get { return dacArray; }
            set { dacArray = value; }
        }
        /// <summary>
        /// In dB after DAC_SincResponse, but Tx_CompoundArray converts it to linear magnitude in
        /// place.
        /// </summary>
        public double[] SincArray
        {
            get { return sincArray; }
            set { sincArray = value; }
        }
        /// <summary>
        /// Overall response in dB per bin, bin i lying at i × deltaF.
        /// </summary>
        public double[] Composite
        {
            get { return compositeArray; }
            set { compositeArray = value; }
        }
        /// <summary>
        /// ADC transfer function in dB per bin; all zeros, a flat 0 dB, when no STF file is found.
        /// </summary>
        public double[] GetADC
        {
            get { return getAdcArray; }
            set { getAdcArray = value; }
        }
        /// <summary>
        /// Single-pole RC response in dB; rebuilt by each SinglePoleFilter call, so Rx and Tx runs
        /// overwrite each other's.
        /// </summary>
        public double[] JW_Array
        {
            get { return jwarray; }
            set { jwarray = value; }
        }
        /// <summary>
        /// FFT magnitude of the stage impulse response in dB, unswapped, with bin 0 at DC.
        /// </summary>
        public double[] Real
        {
            get { return realArray; }
            set { realArray = value; }
        }
        public byte TXFIR_INTERPOLATION
        {
            get { return txfirInterpolation; }
            set { txfirInterpolation = value; }
        }
        public double RXTIA_3dBCORNER
        {
            get { return rxtia3dBCorner; }
            set { rxtia3dBCorner = value; }
        }
        public double ResultSampleRate
        {
            get { return resultSampleRate; }
            set { resultSampleRate = value; }
        }
        public byte RXFIR_DECIMATION
        {
            get { return rxfirDecimation; }
            set { rxfirDecimation = value; }
        }
        public byte RHB1
        {
            get { return receiveHalfBand1; }
            set { receiveHalfBand1 = value; }
        }
        public byte DEC5
        {
            get { return dec5; }
            set { dec5 = value; }
        }
        public double ADC_DIV
        {
            get { return adcDIV; }
            set { adcDIV = value; }
        }
        public double RxChannel
        {
            get { return receiveChannel; }
            set { receiveChannel = value; }
        }
        public string TXFIR_GAIN
        {
            get { return txfirGain; }
            set { txfirGain = value; }
        }
        public byte INT5
        {
            get { return transmitInt5; }
            set { transmitInt5 = value; }
        }
        public byte THB3
        {
            get { return transmitHalfBand3; }
            set { transmitHalfBand3 = value; }
        }
        public byte THB2
        {
            get { return transmitHalfBand2; }
            set { transmitHalfBand2 = value; }
        }
        public byte THB1
        {
            get { return transmitHalfBand1; }
            set { transmitHalfBand1 = value; }
        }
        public double DAC_DIV
        {
            get { return dacDIV; }
            set { dacDIV = value; }
        }
        public double TxChannel
        {
            get { return transmitChannel; }
            set { transmitChannel = value; }
        }
        public double TXBBF_3DBCORNER
        {
            get { return txbbf3dbCorner; }
            set { txbbf3dbCorner = value; }
        }
        /// <summary>
        /// Integer Tx FIR taps from the file, before gain scaling.
        /// </summary>
        public List<double> TXFIR_ARRAY
        {
            get { return txfirArray; }
            set { txfirArray = value; }
        }
        public string RXFIR_GAIN
        {
            get { return rxfirGain; }
            set { rxfirGain = value; }
        }
        /// <summary>
        /// Rx FIR taps from the file, before gain scaling.
        /// </summary>
        public List<double> RXFIR_ARRAY
        {
            get { return rxfirArray; }
            set { rxfirArray = value; }
        }
        public double Three_dBFreq
        {
            get { return threedBFreq; }
            set { threedBFreq = value; }
        }
        public double ProfilePassband
        {
            get { return profilePassband; }
            set { profilePassband = value; }
        }
        public double PassbandRipple
        {
            get { return passbandRipple; }
            set { passbandRipple = value; }
        }
        public double GainDC
        {
            get { return gainDC; }
            set { gainDC = value; }
        }
        /// <summary>
        /// Largest Real value seen up to and including the −3 dB bin, starting from 0.
        /// </summary>
        public double Three_dB_YAxis
        {
            get { return threeDBYAxis; }
            set { threeDBYAxis = value; }
        }

        #region Rx
        /// <summary>
        /// Loads Rx chain settings and the RXFIR taps into fields, returning false when the filter
        /// file is missing or any parse or lookup throws. Built-in profiles take settings from
        /// KEY=value lines of the file; custom profiles take them from the profile object and use
        /// the file only for RXFIR_GAIN and the taps.
        /// </summary>
        public bool Rx_OpenFileForData(string profileName, TaliseProfileData profile, bool customProfile)
        {
            string line = null;

            string currentPath = AppDomain.CurrentDomain.BaseDirectory;
            string filterFilePath = string.Empty;

            string tempPath = null;
            string[] lineArr;

            // Only these keys are captured; other KEY=value lines are ignored, and a key absent
            // from the file keeps an empty string, which makes the matching Parse throw for
            // built-in profiles.
            Dictionary<string, string> rxFilterDefinesDictionary = new Dictionary<string, string>();

            rxFilterDefinesDictionary.Clear();
            rxFilterDefinesDictionary.Add("RX_OUTPUTRATE", string.Empty);
            rxFilterDefinesDictionary.Add("RXFIR_GAIN", string.Empty);
            rxFilterDefinesDictionary.Add("RXFIR_DECIMATION", string.Empty);
            rxFilterDefinesDictionary.Add("RHB1_DECIMATION", string.Empty);
            rxFilterDefinesDictionary.Add("DEC5_DECIMATION", string.Empty);
            rxFilterDefinesDictionary.Add("ENABLE_HB2_WIDE", string.Empty);
            rxFilterDefinesDictionary.Add("RXTIA_3dBCORNER", string.Empty);
            rxFilterDefinesDictionary.Add("RX_DDCMODE", string.Empty);
            
            try
            {
                // Cleared first because taps are appended below; a failure partway through leaves
                // only the taps read so far.
                RXFIR_ARRAY.Clear();

                // The cast applies before the division, so the bandwidth is truncated to whole
                // MHz: 18,500,000 Hz gives 18.
                rxrfBw        = (int)profile.PrimarySigBw_Hz / 1000000;
                // kHz to MHz, e.g. 122880 kHz gives 122.88.
                RxChannel = ((double)profile.IqRate_kHz / 1000);
                ADC_DIV = 1;

                tempPath      = profile.FirFilterFileName;

                if (!customProfile)
                {
                    // Built-in profile files resolve under the application folder with a backslash
                    // separator.
                    filterFilePath = Path.Combine(currentPath, "Resources\\DigitalFilters\\" + tempPath);
                }
                else
                {
                    // Custom profile files are read from the user temp folder; GetTempPath ends
                    // with a separator, so plain concatenation forms the full path.
                    filterFilePath = Path.GetTempPath();
                    filterFilePath+=profile.FirFilterFileName ;
                }
                   
                if (File.Exists(filterFilePath))
                {
                    line = null;
                    List<string> lineList = new List<string>();
                    using (StreamReader file = new StreamReader(filterFilePath))
                    {
                        while ((line = file.ReadLine()) != null)
                        {
                            lineList.Add(line);
                            // Splitting on '=' makes the text before the first '=' the key, which
                            // must match exactly, spaces included; the second part is the value.
                            if (line.Contains("="))
                            {
                                //Get the current profile name
                                lineArr = line.Split('=');
                                if (rxFilterDefinesDictionary.ContainsKey(lineArr[0]))
                                {
                                    rxFilterDefinesDictionary[lineArr[0]] = lineArr[1];
                                }
                            }
                        }
                    }
                    if (!customProfile)
                    {

                        rxfirOutputRate         = Double.Parse(rxFilterDefinesDictionary["RX_OUTPUTRATE"], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                        RXFIR_GAIN              = rxFilterDefinesDictionary["RXFIR_GAIN"];
                        // Split('x')[0] keeps the number before an 'x' suffix, so "2x" gives 2; a
                        // value without 'x' parses whole.
                        RXFIR_DECIMATION        = byte.Parse(rxFilterDefinesDictionary["RXFIR_DECIMATION"].Split('x')[0]);
                        RHB1                    = byte.Parse(rxFilterDefinesDictionary["RHB1_DECIMATION"].Split('x')[0]);
                        DEC5                    = byte.Parse(rxFilterDefinesDictionary["DEC5_DECIMATION"].Split('x')[0]);
                        enableHb2Wide           = int.Parse(rxFilterDefinesDictionary["ENABLE_HB2_WIDE"].Split('x')[0]);
                        RXTIA_3dBCORNER         = double.Parse(rxFilterDefinesDictionary["RXTIA_3dBCORNER"].Split('x')[0], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                    }
                    else
                    {
                        rxfirOutputRate = profile.IqRate_kHz / 1000d;
                        RXFIR_GAIN = rxFilterDefinesDictionary["RXFIR_GAIN"];
                        RXFIR_DECIMATION = profile.FirDecimation;
                        RHB1=profile.Hb1Decimation;
                        DEC5=profile.Dec5Int5;
                        // Custom profiles carry no HB2 width flag, so it is derived from the
                        // profile type: LTE uses the narrow RHB2 file, all other types the wide
                        // one.
                        if(profile.ProfileType==AdiCmdServerClient.TaliseProfileData.ProfileTypes.Lte)
                        enableHb2Wide = 0;
                        else
                        enableHb2Wide = 1;
                        RXTIA_3dBCORNER = profile.BaseBandFilter3dB_kHz/1000d;
                    }

                    //ddcMode: 1 indicates directCf2Cic2; 2 indicates directCf2; 3 indicates direct IF; 4 indicates indirect;
                    //5 indicates 2xCf1Cic4; 6 indicates 2xCf4; 7 indicates 2x IF;
                    // The overall data rate coming out of the ADC is DDC dependent

                    if (profile.DdcMode == 3)
                    {
                        // Modes 3 and 7 double the rate the model starts from and modes 2 and 6
                        // halve it; other modes leave it unchanged, e.g. 122.88 becomes 245.76 in
                        // mode 3.
                        rxfirOutputRate *= 2;
                    }

                    // x2 adc data rate for 2nd MCS
                    else if (profile.DdcMode == 7)
                    {
                        rxfirOutputRate *= 2;
                    }

                    else if (profile.DdcMode == 2)
                    {
                        rxfirOutputRate /=  2;
                    }
                    else if (profile.DdcMode == 6)
                    {
                        rxfirOutputRate /= 2;
                    }

                    // Taps lie between a line exactly "RXFIR" and a line exactly "RXFIR_END"; if
                    // either is absent the index runs past the list, and the exception is caught
                    // and returns false.
                    int i = 0;
                    while (!lineList[i].Equals("RXFIR"))
                    {
                        i++;
                    }
                    i++;
                    while (!lineList[i].Equals("RXFIR_END"))
                    {
                        RXFIR_ARRAY.Add(Double.Parse(lineList[i]));
                        i++;
                    }
                }
                else
                {
                    return false;
                }
            }

            catch (Exception ex)
            {
                // Logged and printed; fields set before the failure keep their new values.
                apiCalls.API_LogGUIException(ex);
                Console.WriteLine(ex.Message.ToString());
                return false;
            }
            return true;
        }
        #endregion        

        #region Tx
        /// <summary>
        /// Loads Tx chain settings and TXFIR taps, returning false on a missing file or any
        /// exception. Built-in profile files are read by position: the first nine content lines
        /// must be, in order, input rate, FIR interpolation, THB1, THB2, THB3, INT5, baseband
        /// corner, DAC filter corner and FIR gain, each as KEY=value.
        /// </summary>
        public bool Tx_OpenFileForData(string profileName, TaliseProfileData profile, bool customProfile)
        {
            string line = null;

            string currentPath = AppDomain.CurrentDomain.BaseDirectory;

            string filterFilePath = string.Empty;
            string tempPath=null;
            ProfileLUT.Profile dacFilter3dBCornerLUT = ProfileLUT.Profile.Instance;

            try
            {
                txfirArray.Clear();

                // Cast before division truncates to whole MHz, e.g. 20,400,000 Hz gives 20.
                txrfBW         = (int)profile.RfBw_Hz / 1000000;  //Hz -> MHz
                TxChannel      = ((double)profile.IqRate_kHz / 1000); //kHz -> MHz
                DAC_DIV        = profile.AdcDacDiv;

                tempPath=profile.FirFilterFileName;

                if (tempPath.Equals('/'))
                {
                    return false; //disable all
                }
                
               
                if (!customProfile)
                {
                    filterFilePath = Path.Combine(currentPath, "Resources\\DigitalFilters\\" + tempPath);
                }
                else
                {
                    filterFilePath = Path.GetTempPath();
                    filterFilePath += profile.FirFilterFileName;
                }

                if (File.Exists(filterFilePath))
                {
                    line = null;
                    List<string> lineList = new List<string>();
                    using (StreamReader file = new StreamReader(filterFilePath))
                    {
                        while ((line = file.ReadLine()) != null)
                        {
                            // Blank lines and lines holding only a NUL are dropped so the
                            // positional indexes below count only content lines.
                            if (!line.Trim().Equals(string.Empty) && !line.Trim().Equals("\0"))
                            {
                                lineList.Add(line);
                            }
                        }
                    }

                    int i = 0;
                    string[] lineArr;
                    
                    if (!customProfile)
                     {

                         lineArr = lineList[0].Split('=');
                         txfirInputRate = Double.Parse(lineArr[1], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

                         lineArr = lineList[1].Split('=');
                         // Text after '=' is cut at 'x', so "2x" yields 2.
                         lineArr = lineArr[1].Split('x');
                         TXFIR_INTERPOLATION = byte.Parse(lineArr[0]);

                         lineArr = lineList[2].Split('=');
                         lineArr = lineArr[1].Split('x');
                         THB1 = byte.Parse(lineArr[0]);


                         lineArr = lineList[3].Split('=');
                         lineArr = lineArr[1].Split('x');
                         THB2 = byte.Parse(lineArr[0]);


                         lineArr = lineList[4].Split('=');
                         lineArr = lineArr[1].Split('x');
                         THB3 = byte.Parse(lineArr[0]);


                         lineArr = lineList[5].Split('=');
                         lineArr = lineArr[1].Split('x');
                         INT5 = byte.Parse(lineArr[0]);


                         lineArr = lineList[6].Split('=');
                         TXBBF_3DBCORNER = Double.Parse(lineArr[1], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

                         lineArr = lineList[7].Split('=');
                         dacFilter3dBCorner = Double.Parse(lineArr[1], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

                         lineArr = lineList[8].Split('=');
                         TXFIR_GAIN = lineArr[1];
                     }
                     else
                     {
                         // Custom profiles take rates and factors from the profile; the FIR
                         // interpolation comes from the same FirDecimation field the Rx path uses,
                         // and the gain must be on the file's first content line.
                         txfirInputRate =profile.IqRate_kHz/1000d;
                         TXFIR_INTERPOLATION=profile.FirDecimation;
                         THB1=profile.Hb1Decimation;
                         THB2=profile.Hb2Interpolation;
                         THB3=profile.Hb3Interpolation;
                         INT5=profile.Dec5Int5;
                         TXBBF_3DBCORNER = profile.BaseBandFilter3dB_kHz/1000d;
                         dacFilter3dBCorner = profile.TxDacFilter3dB_kHz/1000d;
                         TXFIR_GAIN =  lineList[0].Split('=')[1];
                     }


                    i = 0;
                    while (!lineList[i].Equals("TXFIR"))
                    {
                        i++;
                    }
                    i++;
                    while (!lineList[i].Equals("TXFIR_END"))
                    {
                        // Int32.Parse means the taps must be whole numbers; each is stored as a
                        // double for later scaling.
                        TXFIR_ARRAY.Add(Int32.Parse(lineList[i]));
                        i++;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
                return false;
            }
            return true;
        }
        #endregion
        #region dig filter calculations

        #region Rx Digital Filter
        /// <summary>
        /// Runs the Rx model after Rx_OpenFileForData: returns false only if a coefficient file is
        /// missing, otherwise fills Real, JW_Array, GetADC, Composite and the passband, ripple and
        /// −3 dB outputs. Order matters: Rx_CalculateConvolutedArray sets adcDataRate for
        /// ComplexFFT and GetADCStf, and ComplexFFT sets deltaF for SinglePoleFilter and
        /// CalculatePassbandRipple. adcSTF and customPath only choose the ADC STF file.
        /// </summary>
        public bool Rx_DigitalFilters(string adcSTF, string customPath)
        {
            bool returnBool = true;

            returnBool = Rx_CalculateCoeeficients();
            if (returnBool)
            {
                Rx_CalculateConvolutedArray();
                ComplexFFT(adcDataRate, rxdec5StageOutput);

                // Capacitance that puts the RC corner at RXTIA_3dBCORNER MHz with the 1.1e3
                // resistor value, since the corner is 1/(2πRC); a 10 MHz corner gives about
                // 1.447e-11.
                ctia = 1 / (RXTIA_3dBCORNER * 1e6 * 2 * Math.PI * 1100);
                SinglePoleFilter(1.1e3, ctia);
                GetADCStf(adcSTF, customPath);
                Rx_Calulate3dBCorner();
                
                JoinArrays();
                CalculateProfilePassband(rxrfBw);
                CalculatePassbandRipple();
                // Real is passed as the value array and Composite as the array searched for the −3
                // dB crossing.
                Calculate3dBFrequency(Real, Composite);
            }

            return returnBool;
        }

        /// <summary>
        /// Builds the impulse response of the whole Rx chain: starting from a unit impulse at the
        /// FIR output rate, each enabled stage is zero-stuffed by its factor and convolved with its
        /// coefficients while adcDataRate is multiplied by the same factor. Stages run FIR, RHB1,
        /// then either DEC5 or RHB2 followed by RHB3, ending in rxdec5StageOutput. For example
        /// 122.88 MHz with FIR 2, RHB1 2 and DEC5 off gives 122.88×2×2×2×2 = 1966.08 MHz.
        /// </summary>
        private void Rx_CalculateConvolutedArray()
        {
            rxhalfBand1StageOutput.Clear();
            rxfirStageOutput.Clear();
            rxhalfBand2StageOutput.Clear();
            rxfirInput.Clear();
            // The one-sample impulse is rebuilt each run; stage fields may refer to this same list
            // from a prior run, so it is refilled after they are cleared.
            rxfirInput.Add(1);
            if (RXFIR_DECIMATION != 0)
            {
                // UpSample appends to rxfirList, which Rx_ClearCoeff has emptied beforehand.
                UpSample(rxfirList, rxfirInput, RXFIR_DECIMATION);
                Convolution(rxfirList, rxfirPower, rxfirStageOutput);

                // RX_OUTPUTRATE is different now.  In order to maintain equivalency between network
                // and digital filter, calculate new output rate from fir.
                adcDataRate = rxfirOutputRate*RXFIR_DECIMATION;
            }
            else
            {
                // Must calculate adc data rate if RX_OUTPUTRATE != DFIR output
                // Required to allow reconstruction of network at different RTX frequencies
                adcDataRate = rxfirOutputRate;
                // The stage output now refers to the impulse list itself, not a copy.
                rxfirStageOutput = rxfirInput;
            }

            if (RHB1 == 2)
            {
                rxfirList.Clear();
                UpSample(rxfirList, rxfirStageOutput, 2);
                Convolution(rxfirList, rxhalfBand1, rxhalfBand1StageOutput);
                adcDataRate = adcDataRate * 2;
            }
            else
            {
                // The same list object is carried forward when RHB1 is bypassed.
                rxhalfBand1StageOutput = rxfirStageOutput;
            }

            // DEC5 equal to 5 uses the decimate-by-5 filter alone; any other value models two
            // cascaded half-bands, each doubling the rate.
            if (DEC5 == 5)
            {
                rxfirList.Clear();
                UpSample(rxfirList, rxhalfBand1StageOutput, 5);
                Convolution(rxfirList, rxdecimate5, rxdec5StageOutput);
                adcDataRate = adcDataRate * 5;
            }
            else
            {
                rxfirList.Clear();
                // Cleared here because this branch writes its intermediate result into
                // rxhalfBand2StageOutput; Convolution also clears its output on entry.
                rxhalfBand2StageOutput.Clear();
                rxdec5StageOutput.Clear();

                UpSample(rxfirList, rxhalfBand1StageOutput, 2);
                Convolution(rxfirList, rxhalfBand2, rxhalfBand2StageOutput); 
                adcDataRate = adcDataRate * 2;

                rxfirList.Clear();
                UpSample(rxfirList, rxhalfBand2StageOutput, 2);

                Convolution(rxfirList, rxhalfBand3, rxdec5StageOutput);
                adcDataRate = adcDataRate * 2;
            }
       }

        /// <summary>
        /// Reloads every Rx coefficient set: clears them, scales the FIR taps, then loads Dec5,
        /// RHB1, RHB2 and RHB3 from files, stopping at the first missing file and returning false.
        /// </summary>
        private bool Rx_CalculateCoeeficients()
        {
            bool returnBool = true;
            // Clearing first matters because both the FIR scaling and GetFilterCoefficients
            // append.
            Rx_ClearCoeff();
            Rx_CalcFIRCoeff(RXFIR_GAIN);
            returnBool = Rx_CalcDec5Coeff();
            if (returnBool)
            {
                returnBool = Rx_CalcRHB1Coeff();
            }
            if (returnBool)
            {
                returnBool = Rx_CalcRHB2Coeff();
            }
            if (returnBool)
            {
                returnBool = Rx_CalcRHB3Coeff();
            }
            return returnBool;
        }

        private void Rx_ClearCoeff()
        {
            rxdecimate5.Clear();
            rxhalfBand1.Clear();
            rxhalfBand2.Clear();
            rxhalfBand3.Clear();
            rxfirPower.Clear();
            rxfirList.Clear();

            rxdec5StageOutput.Clear();
            rxfirStageOutput.Clear();
            rxhalfBand1StageOutput.Clear();
            rxhalfBand2StageOutput.Clear();
        }

        /// <summary>
        /// Scales each tap by a power of two chosen by the gain string: "6dB" is 2^-14, "0dB"
        /// 2^-15, "-6dB" 2^-16 and "-12dB" 2^-17, so each 6 dB step halves the scale. Any other
        /// string, null included, leaves the exponent at 0 and the taps unscaled. Example: tap
        /// 16384 with "0dB" becomes 0.5.
        /// </summary>
        private void Rx_CalcFIRCoeff(string dB)
        {
            int gainValue = 0;

            switch (dB)
            {
                case "6dB":
                    gainValue = -14;
                    break;
                case "0dB":
                    gainValue = -15;
                    break;

                case "-6dB":
                    gainValue = -16;
                    break;

                case "-12dB":
                    gainValue = -17;
                    break;
            }

            for (int i = 0; i < RXFIR_ARRAY.Count; i++)
            {
                double power = Math.Pow(2, gainValue) * RXFIR_ARRAY[i];
                rxfirPower.Add(power);
            }
        }

        /// <summary>
        /// Chooses the high-resolution Dec5 file when enableDec5Hr is 1, otherwise the standard
        /// one.
        /// </summary>
        private bool Rx_CalcDec5Coeff()
        {
            bool returnBool = true;

            if (enableDec5Hr == 1)
            {
                returnBool = GetFilterCoefficients("RX_Dec5FilterHR.txt", rxdecimate5);
            }
            else
            {
                returnBool = GetFilterCoefficients("RX_Dec5Filter.txt", rxdecimate5);

            }
            return returnBool;
        }

        private bool Rx_CalcRHB1Coeff()
        {
            return GetFilterCoefficients("RX_RHB1Filter.txt", rxhalfBand1);
        }

        /// <summary>
        /// Loads the narrow RHB2 file when enableHb2Wide is 0 and the wide one for any other value.
        /// </summary>
        private bool Rx_CalcRHB2Coeff()
        {
            bool returnBool = true;
            if (enableHb2Wide == 0)
            {
                returnBool = GetFilterCoefficients("RX_RHB2Filter.txt", rxhalfBand2);
            }
            else
            {
                returnBool = GetFilterCoefficients("RX_RHB2WBFilter.txt", rxhalfBand2);
            }

            return returnBool;
        }

        private bool Rx_CalcRHB3Coeff()
        {
            return GetFilterCoefficients("RX_RHB3Filter.txt", rxhalfBand3);
        }

        /// <summary>
        /// Appends each input sample followed by numSamples−1 zeros, e.g. [a, b] by 2 gives [a, 0,
        /// b, 0]. Factors 1 to 5 are handled; any other factor appends nothing. The target is not
        /// cleared here, so callers must clear it first.
        /// </summary>
        private void UpSample(List<double> newList, List<double> origList, int numSamples)
        {
            int i = 0;
            for (i = 0; i < origList.Count; i++)
            {
                switch (numSamples)
                {
                    case 1:
                        newList.Add(origList[i]);
                        break;
                    case 2:
                        newList.Add(origList[i]);
                        newList.Add(0);
                        break;
                    case 3:
                        newList.Add(origList[i]);
                        newList.Add(0);
                        newList.Add(0);
                        break;
                    case 4:
                        newList.Add(origList[i]);
                        newList.Add(0);
                        newList.Add(0);
                        newList.Add(0);
                        break;
                    case 5:
                        newList.Add(origList[i]);
                        newList.Add(0);
                        newList.Add(0);
                        newList.Add(0);
                        newList.Add(0);
                        break;
                }
            }


        }

        /// <summary>
        /// Full linear convolution: the output length is the sum of both lengths minus one, and
        /// each C[i+j] accumulates list[i]·list2[j]. Example: [1, 0, 2] with [1, 1] gives [1, 1, 2,
        /// 2]. output is cleared first, so a reused field can be passed.
        /// </summary>
        private void Convolution(List<double> list, List<double> list2, List<double> output)
        {
            output.Clear();
            double[] C = new double[list.Count + list2.Count - 1];

            for (int i = 0; i < list.Count; i++)
            {
                for (int j = 0; j < list2.Count; j++)
                {
                    C[i + j] += list[i] * list2[j];
                }
            }

            for (int i = 0; i < C.Length; i++)
            {
                output.Add(C[i]);
            }
        }

        /// <summary>
        /// Computes the magnitude spectrum in dB of signal: the first 16384 samples are
        /// zero-padded, scaled by 16384 and packed as interleaved real and imaginary pairs with
        /// zero imaginary parts, transformed by DotNETRoutines.Signal.FFT, then combined per pair
        /// as sqrt(re²+im²) and converted with 20·log10 into Real. deltaF becomes sampleRate/16384,
        /// the bin spacing in the units of sampleRate, e.g. 1966.08 MHz gives 0.12 MHz.
        /// </summary>
        private void ComplexFFT(double sampleRate, List<double> signal)
        {
            int numberpts = 32768;
            int count = 0;
            int j;
            int h = 0;
            int k = 0;
            double fsComputed;

            double[] xre = new double[numberpts];
            double[] xim = new double[numberpts];

            ResultSampleRate = 0;
            Real = new double[numberpts / 2];
            imaginaryData = new double[numberpts / 2];

            Real.Initialize();
            imaginaryData.Initialize();
            xim.Initialize();
            xre.Initialize();

            // A signal longer than 32768 samples overruns xre and throws; only the first 16384
            // samples reach the transform.
            for (count = 0; count < signal.Count; count++)
            {
                xre[count] = signal[count];
            }

            fsComputed = Math.Pow(2, 14);
            j = (int)fsComputed;

            fsComputed = sampleRate / fsComputed;

            ResultSampleRate = (-1 * sampleRate / 2);

            // k steps by two so xim holds 16384 complex values laid out as re, im, re, im.
            for (count = 0; count < (numberpts / 2); count++)
            {
                xim[k] = (xre[count]) * (numberpts / 2);
                xim[k + 1] = 0;
                k = k + 2;
            }

            xim = DotNETRoutines.Signal.FFT(xim);

            k = 0;
            h = 0;

            // Even positions are taken as real parts and odd positions as imaginary parts,
            // matching the interleaved input layout.
            for (count = 0; count < numberpts; count++)
            {
                if (count % 2 == 0)
                {
                    Real[k] = xim[count] * xim[count];
                    k++;
                }
                else
                {
                    imaginaryData[h] = xim[count] * xim[count];
                    h++;
                }

            }

            for (count = 0; count < Real.Length; count++)
            {
                Real[count] = Real[count] + imaginaryData[count];
                Real[count] = Math.Sqrt(Real[count]);
            }

            for (count = 0; count < Real.Length; count++)
            {
                // A zero magnitude has no logarithm, so that bin repeats the previous bin's dB
                // value; a zero at bin 0 would index −1 and throw.
                if (Real[count] != 0)
                {
                    Real[count] = Math.Log(Real[count], 10) * 20;
                }
                else
                {
                    Real[count] = Real[count - 1];
                }

            }

            imaginaryData.Initialize();

            // Swapping the two halves of Real into imaginaryData puts the upper 8192 bins first,
            // centring zero frequency on the axis that starts at ResultSampleRate.
            int limit = j / 2;

            for (count = 0; count < limit; count++)
            {
                imaginaryData[count + limit] = Real[count];
            }

            for (count = 0; count < limit; count++)
            {
                imaginaryData[count] = Real[count + limit];
            }
            deltaF = fsComputed;
        }

        /// <summary>
        /// Fills JW_Array with the dB magnitude of a first-order RC low-pass,
        /// 20·log10(1/sqrt(1+(2πfRC)²)), at 16384 frequencies f = k × bin spacing. It must run
        /// after ComplexFFT because it reads deltaF. At the corner f = 1/(2πRC) the value is about
        /// −3.01 dB.
        /// </summary>
        private void SinglePoleFilter(double resistorValue, double capF)
        {
            int numberpts = 16384;
            double R = resistorValue;
            int i = 0;
            int count = 0;

            double[] f = new double[numberpts];
            JW_Array = new double[numberpts];

            // deltaF is in MHz; converting to Hz and truncating to a whole number sets the grid
            // spacing, e.g. 0.1234567 MHz gives 123456 Hz.
            i = (int)(deltaF * 1000000);

            double RC1 = capF * R;
            for (count = 0; count < numberpts; count++)
            {
                f[count] = (i * count);
                JW_Array[count] = f[count] * 2 * Math.PI;
            }
            for (count = 0; count < numberpts; count++)
            {
                JW_Array[count] = JW_Array[count] * RC1;
            }
            for (count = 0; count < numberpts; count++)
            {
                JW_Array[count] = JW_Array[count] * JW_Array[count];
                JW_Array[count] = JW_Array[count] + 1;
                JW_Array[count] = 1 / JW_Array[count];
                JW_Array[count] = Math.Sqrt(JW_Array[count]);
                if (JW_Array[count] != 0)
                {
                    JW_Array[count] = Math.Log10(JW_Array[count]) * 20;
                }
                else
                {
                    JW_Array[count] = JW_Array[count - 1];
                }
            }

        }

        /// <summary>
        /// Loads the ADC signal transfer function into GetADC as dB per bin. With an empty
        /// customProfile the file name is adcSTFHeader with "ADCcodes" replaced by "ADCSTF" under
        /// Resources\adcStf; otherwise it is customProfile with ".txt" replaced by ".stf". A
        /// missing file leaves GetADC all zeros, which JoinArrays treats as a flat 0 dB response.
        /// </summary>
        private void GetADCStf(string adcSTFHeader, string customProfile)
        {
            int numberpts = 16384;
            string fileName = null;
            string filePath = null;

            string currentPath = AppDomain.CurrentDomain.BaseDirectory;

            double[] stfMagnitude = new double[numberpts];

            string sdrValue = adcDataRate.ToString("0.00");

            string[] getadcValues;

            int i = 0;
            int j = 0;

            GetADC = new double[numberpts];

            int[] filterHeader = new int[] { 49152, 61440, 98304, 98304, 98304, 122880, 122880, 122880, 147456, 147456, 147456, 153600, 153600, 156467, 125440, 116480 };
            int[] filterCornerFreq = new int[] { 1500, 2000, 3000, 3750, 5000, 3750, 5000, 8000, 3750, 5000, 7500, 7500, 10000, 5600, 2800, 2800 };

            // The rate is scaled by 100 and truncated toward zero, and the half-bandwidth is found
            // by integer division, e.g. rxrfBw 75 gives 75/2 = 37, then 3700.
            int adcDataRateUsed = (int)(adcDataRate * 100);
            int filter = rxrfBw / 2 * 100;
            // j ends at the first index whose rate matches and whose corner is at least the
            // half-bandwidth, or at 16 when none matches.
            for (i = 0; i < filterHeader.Length; i++)
            {
                if (adcDataRateUsed == filterHeader[i] && filter <= filterCornerFreq[i])
                {
                    j = i;
                    break;
                }
                j = 16;
            }

            if (customProfile == string.Empty)
            {

                fileName = adcSTFHeader.Replace("ADCcodes", "ADCSTF");

                filePath = Path.Combine(currentPath, "Resources\\adcStf\\" + fileName);
            }
            else
            {

                filePath = customProfile.Replace(".txt", ".stf");
            }


            i = 0;
            if (File.Exists(filePath))
            {
                string line = null;
                using (StreamReader file = new StreamReader(filePath))
                {
                    while ((line = file.ReadLine()) != null)
                    {
                        // Each line must be tab-separated with the magnitude in the second column.
                        // More than 16384 lines overflow stfMagnitude.
                        getadcValues = line.Split('\t');
                        stfMagnitude[i] = Double.Parse(getadcValues[1], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                        i++;
                    }
                }

                i = 0;
                for (; i < numberpts; i++)
                {
                    // Zero magnitudes repeat the previous bin's dB value; rows beyond the end of
                    // the file stay zero and so take that path too.
                    if (stfMagnitude[i] != 0)
                        GetADC[i] = 20 * Math.Log10(stfMagnitude[i]);
                    else
                        GetADC[i] = GetADC[i - 1];

                }
            }
        }

        /// <summary>
        /// Inverts the RC product built from ctia to recover the TIA corner in Hz and rounds it,
        /// e.g. a 10 MHz corner gives 10000000.
        /// </summary>
        private void Rx_Calulate3dBCorner()
        {
            double k = ctia * 1.1e3 * Math.PI * 2;
            k = Math.Round(1 / k);
        }

        

        /// <summary>
        /// Multiplies the digital spectrum, RC response and ADC STF bin by bin: each dB array
        /// becomes a linear magnitude via 10^(x/20), the three are multiplied, and the product
        /// returns to dB in Composite. Cascaded magnitudes multiply, so −1 dB, −3 dB and 0 dB give
        /// −4 dB. Each input must hold at least 16384 entries, which ComplexFFT, SinglePoleFilter
        /// and GetADCStf provide.
        /// </summary>
        private void JoinArrays()
        {
            double[] real, Jw, Adc;
            int i = 0;

            real    = new double[Real.Length];
            Jw      = new double[JW_Array.Length];
            Adc     = new double[GetADC.Length];

            Composite = new double[16384];

            for (i = 0; i < JW_Array.Length; i++)
            {
                Jw[i] = JW_Array[i];
                Jw[i] = Math.Pow(10, JW_Array[i] / 20); // 1/resP
            }
            for (i = 0; i < Real.Length; i++)
            {
                real[i] = Real[i];
                real[i] = Math.Pow(10, Real[i] / 20);
            }

            for (i = 0; i < GetADC.Length; i++)
            {
                Adc[i] = GetADC[i];
                Adc[i] = Math.Pow(10, GetADC[i] / 20);
                
            }

            for (i = 0; i < Composite.Length; i++)
            {
                Composite[i] = Jw[i] * real[i] * Adc[i];
                Composite[i] = Math.Log10(Composite[i]) * 20;
            }

        }

        /// <summary>
        /// Integer halving: bw 75 gives 37, not 37.5; the unit follows bw, MHz here.
        /// </summary>
        private void CalculateProfilePassband(int bw)
        {
            ProfilePassband = bw / 2;
        }

        /// <summary>
        /// Ripple is the peak-to-peak Composite value over the bins below the passband edge; the
        /// edge bin is ProfilePassband/deltaF rounded, e.g. 37/0.12 = 308.3 gives bins 0 to 307. A
        /// passband under about half a bin leaves the range empty, and Max throws
        /// InvalidOperationException.
        /// </summary>
        private void CalculatePassbandRipple()
        {
            double pbInd;
            int i = 0;
            pbInd = Math.Round(ProfilePassband / deltaF, 0);
            double[] temp = new double[(int)pbInd];

            for (i = 0; i < temp.Length; i++)
            {
                temp[i] = Composite[i];
            }

            PassbandRipple = temp.Max() - temp.Min();
        }

        /// <summary>
        /// Sets GainDC to Composite[0] and finds the first bin whose index-array value falls below
        /// GainDC − 3, storing that bin times deltaF as Three_dBFreq. For example, GainDC −0.5
        /// gives a −3.5 threshold, and a first crossing at bin 300 with deltaF 0.12 gives 36 MHz.
        /// While scanning, Three_dB_YAxis tracks the largest value-array entry up to and including
        /// that bin.
        /// </summary>
        private void Calculate3dBFrequency(double[] value, double[] index)
        {
            double fc = 0;
            int i = 0;
            Three_dB_YAxis = 0;
            gainDC = Composite[0];
            fc = gainDC - 3;
            for (i = 0; i < Composite.Length; i++)
            {
                if (value[i] > Three_dB_YAxis)
                {
                    Three_dB_YAxis = value[i];
                }

                if (index[i] < fc)
                {
                    threedBIndex = i;
                    break;
                }
            }

            Three_dBFreq = threedBIndex * deltaF;
        }
        #endregion

        #region Tx Digital Filter
        /// <summary>
        /// Runs the Tx model after Tx_OpenFileForData: returns false if a coefficient file is
        /// missing, otherwise builds the interpolation chain's impulse response, its spectrum, the
        /// DAC sinc and analog responses, and the passband, ripple and −3 dB outputs. ComplexFFT
        /// and DAC_SincResponse must both run before Tx_CompoundArray, which reads deltaF, Real and
        /// SincArray.
        /// </summary>
        public bool Tx_DigitalFilters()
        {
            bool returnBool = true;

            returnBool = Tx_CalculateCoefficients();
            if (returnBool)
            {
                Tx_CalculateConvolutedArray();
                // dacDataRate has just been set by Tx_CalculateConvolutedArray; before that call
                // it holds a previous run's value or 0.
                ComplexFFT(dacDataRate, txhalfband3StageOutput);
                DAC_SincResponse(dacDataRate);
                Tx_CompoundArray();

                CalculateProfilePassband(txrfBW);
                CalculatePassbandRipple();
                Calculate3dBFrequency(Real, Composite);
            }

            return returnBool;
        }

        /// <summary>
        /// Reloads FIR scaling and the HB1, HB2, HB3 and INT5 coefficient files, stopping at the
        /// first missing file; all four are loaded whichever stages the profile enables.
        /// </summary>
        private bool Tx_CalculateCoefficients()
        {
            bool returnBool = true;

            Tx_ClearCoeff();
            Tx_CalcFIRCoeff(TXFIR_GAIN);

            if (returnBool)
            {
                returnBool = GetFilterCoefficients("TX_HB1Filter.txt", txhalfband1);
            }
            if (returnBool)
            {
                returnBool = GetFilterCoefficients("TX_HB2Filter.txt", txhalfband2);
            }
            if (returnBool)
            {
                returnBool = GetFilterCoefficients("TX_HB3Filter.txt", txhalfband3);
            }
            if (returnBool)
            {
                returnBool = GetFilterCoefficients("TX_INT5Filter.txt", txInt5);
            }
            return returnBool;
        }

        /// <summary>
        /// Empties the coefficient lists before they are appended to; stage outputs are cleared
        /// separately in Tx_CalculateConvolutedArray.
        /// </summary>
        private void Tx_ClearCoeff()
        {
            txhalfband1.Clear();
            txhalfband2.Clear();
            txhalfband3.Clear();
            txInt5.Clear();
            txfirPower.Clear();
        }
         
      /// <summary>
      /// Only "0dB" (2^-15) and "6dB" (2^-14) are recognised; any other string keeps exponent 0 and
      /// leaves the taps unscaled. Example: tap 8192 with "6dB" becomes 0.5.
      /// </summary>
      private void Tx_CalcFIRCoeff(string dB)
        {
            int gainValue = 0;
            switch (dB)
            {
                case "0dB":
                    gainValue = -15;
                    break;
                case "6dB":
                    gainValue = -14;
                    break;
            }

            for (int i = 0; i < txfirArray.Count; i++)
            {
                double power = Math.Pow(2, gainValue) * txfirArray[i];  
                txfirPower.Add(power);
            }
        }

        /// <summary>
        /// Builds the Tx impulse response from the unit impulse in txfirInput through the FIR, then
        /// either up to three half-bands when INT5 is 1 or the interpolate-by-5 filter when INT5 is
        /// 5, ending in txhalfband3StageOutput. dacDataRate and numHbInterpolation are multiplied
        /// by each stage's factor: an input of 122.88 MHz with FIR 2 and THB1, THB2, THB3 all 2
        /// gives 1966.08 MHz and a divisor of 16.
        /// </summary>
        private void Tx_CalculateConvolutedArray()
        {
            int numHbInterpolation = 1;

            int i = 0;

            txfirStageOutput.Clear();
            txhalfband1StageOutput.Clear();
            txhalfband2StageOutput.Clear();
            txhalfband3StageOutput.Clear();
            txInt5StageOutput.Clear();
            txfirList.Clear();

            if (TXFIR_INTERPOLATION != 0)
            {
                UpSample(txfirList, txfirInput, TXFIR_INTERPOLATION);
                Convolution(txfirList, txfirPower, txfirStageOutput);
                                
                // Be very careful using TXFIR_INTERPOLATION in an equation
                // If TXFIR_INTERPOLATION = 0, txfirOutputRate = TXFIR_INTERPOLATION.  This would be wrong.
                // Therefore use TXFIR_INTERPOLATION where TXFIR_INTERPOLATION !=0
                dacDataRate = txfirInputRate * TXFIR_INTERPOLATION;
                numHbInterpolation = numHbInterpolation * TXFIR_INTERPOLATION;
            }
            else
            {
                dacDataRate = txfirInputRate;
                // A copy, so that the Clear of the stage fields on the next run and the in-place
                // scaling below leave the unit impulse in txfirInput as it is.
                txfirStageOutput = new List<double>(txfirInput);
            }

            // INT5 values other than 1 or 5 pass the FIR output through untouched; half-band flags
            // other than 2 bypass that half-band.
            if (INT5 == 1)
            {
                if (THB1 == 2)
                {                 
                    txfirList.Clear();
                    UpSample(txfirList, txfirStageOutput, 2);
                    Convolution(txfirList, txhalfband1, txhalfband1StageOutput);   
                    dacDataRate = dacDataRate * 2;
                    numHbInterpolation = numHbInterpolation * 2;
                }
                else
                {
                    // Bypassed stages pass on the same list object, so the final in-place division
                    // acts on whichever list ends the chain.
                    txhalfband1StageOutput = txfirStageOutput;
                }

                if (THB2 == 2)
                {
                    txfirList.Clear();
                    UpSample(txfirList, txhalfband1StageOutput, 2);
                    Convolution(txfirList, txhalfband2, txhalfband2StageOutput);
                    dacDataRate = dacDataRate * 2;
                    numHbInterpolation = numHbInterpolation * 2;
                }
                else
                {
                    txhalfband2StageOutput = txhalfband1StageOutput;
                }

                if (THB3 == 2)
                {
                    txfirList.Clear();
                    UpSample(txfirList, txhalfband2StageOutput, 2);
                    Convolution(txfirList, txhalfband3, txhalfband3StageOutput);
                    dacDataRate = dacDataRate * 2;
                    numHbInterpolation = numHbInterpolation * 2;
                }
                else
                {
                    txhalfband3StageOutput = txhalfband2StageOutput;
                }
            }
            else
            {
                if (INT5 == 5)
                {
                    txfirList.Clear();
                    UpSample(txfirList, txfirStageOutput, 5);
                    Convolution(txfirList, txInt5, txhalfband3StageOutput);
                    dacDataRate = dacDataRate * 5;
                    numHbInterpolation = numHbInterpolation * 5;
                }
                else
                {
                    txhalfband3StageOutput = txfirStageOutput;
                }
            }
            // Scaling is done this way to preserve precision.  Scaling only the first element
            // messes up the gain.  Also, if you scale by the TXHBx_INT factor it corrupts the waveform.
            for (i = 0; i < txhalfband3StageOutput.Count; i++)
            {
                // Each sample is divided by the total factor, e.g. by 16 with FIR 2 and three
                // active half-bands.
                txhalfband3StageOutput[i] = txhalfband3StageOutput[i]/numHbInterpolation;
            }
        }

        /// <summary>
        /// Fills SincArray with the DAC zero-order-hold response in dB, 20·log10|sin(x)/x| with x =
        /// π·f/fs, at 16384 frequencies spaced sampleRate/16384 MHz apart, truncated to whole Hz.
        /// At half the sample rate x is π/2, and the value is about −3.92 dB.
        /// </summary>
        private void DAC_SincResponse(double sampleRate)
        {
            int count = 0;
            int numberpts = 16384;
            int h = 1;
            double sincFactor = 0;

            double[] sinc = new double[numberpts];

            SincArray = new double[numberpts];

            h = (int)(h * ((sampleRate / numberpts) * 1e6));

            sincFactor = Math.PI / ((sampleRate) * 1e6);

            for (count = 0; count < numberpts; count++)
            {
                sinc[count] = count * h * sincFactor;
            }

            for (count = 0; count < numberpts; count++)
            {
                // x is zero only at bin 0, where 0 is stored; the dB step then skips that bin,
                // leaving SincArray[0] at its initial 0 dB.
                if (sinc[count] != 0)
                    sinc[count] = (Math.Sin(sinc[count])) / sinc[count];
                else
                    sinc[count] = 0;
            }

            for (count = 0; count < numberpts; count++)
            {
                // Squaring and then taking the root yields the absolute value before the
                // logarithm.
                sinc[count] = sinc[count] * sinc[count];
                sinc[count] = Math.Sqrt(sinc[count]);

                if (sinc[count] != 0)
                {
                    SincArray[count] = 20 * Math.Log10(sinc[count]);
                }
            }
        }

       /// <summary>
       /// Writes into secondOrder the dB magnitude of a second-order Butterworth low-pass with its
       /// corner 4.9% above TXBBF_3DBCORNER: the power response 1/(1+(f/fc)^4) is computed per bin
       /// f = k·deltaF, and 10·log10 of power gives dB. At f = fc it is −3.01 dB; a 20 MHz
       /// TXBBF_3DBCORNER puts fc at 20.98 MHz. secondOrder must hold at least 16384 entries.
       /// </summary>
       private void ButterWorth(double[] secondOrder)
        {
            double bandwidth =  TXBBF_3DBCORNER + TXBBF_3DBCORNER * 0.049;
            
            int numberpts = 16384;
            int nthOrder = 2;
            int count = 0;
            double bwfactor = 0;
            double[] temp = new double[numberpts];

            // Doubling the order from 2 to 4 gives the exponent of the power response, |H|² =
            // 1/(1+(f/fc)^(2n)).
            nthOrder *= 2;  

            bwfactor = bandwidth * 2 * Math.PI;
                      
            for (count = 0; count < numberpts; count++)
            {
                temp[count] = (count * deltaF * 2 * Math.PI) / bwfactor;
            }

            for (count = 0; count < numberpts; count++)
            {
                temp[count] = Math.Pow((temp[count]), nthOrder);
            }

            for (count = 0; count < numberpts; count++)
            {
                temp[count] = 1 / (1 + temp[count]);
            }

            for (count = 0; count < numberpts; count++)
            {
                temp[count] = Math.Sqrt(temp[count] * temp[count]);
                secondOrder[count] = Math.Log10(temp[count]) * 10;
            }
        }

        /// <summary>
        /// Combines the Tx responses into DAC and Composite. It models the DAC output RC with
        /// SinglePoleFilter and the baseband filter with ButterWorth, multiplies them into an
        /// analog response, then applies the sinc. Afterwards DAC holds sinc × analog in dB and
        /// Composite holds digital × sinc × analog in dB, while SincArray is left as linear
        /// magnitude and imaginaryData as the linear unswapped digital spectrum.
        /// </summary>
        private void Tx_CompoundArray()
        {
            int count = 0;
            int numberpts = 16384;

            double c = 0;
            double tia = 0;

            double[] jw = new double[numberpts]; 
            double[] butter = new double[numberpts]; 
            double[] convert = new double[numberpts];

            Composite = new double[numberpts]; 


            // 1/RC = 6.28*F3dB
            if (c < 47157.02017538 && dacFilter3dBCorner > 92.2837968207)
                c = dacFilter3dBCorner;
            else
                c = 47157.02017538;

            // c starts at 0, so the first test always passes, and dacFilter3dBCorner is used
            // whenever it exceeds 92.2837968207, otherwise the fixed 47157.02017538; the
            // capacitance then places the RC corner at c MHz with the 15.625 resistor value.
            tia = 1 / (2 * Math.PI * c * 1e6 * 15.625);
            // This overwrites JW_Array, including any Rx result held there.
            SinglePoleFilter(15.625, tia);

            for (count = 0; count < numberpts; count++)
            {
                jw[count] = Math.Pow(10, JW_Array[count] / 20);
            }

            // ButterWorth fills the existing DAC buffer, which must already hold 16384 entries.
            ButterWorth(DAC);

            for (count = 0; count < numberpts; count++)
            {
                DAC[count] = Math.Pow(10, DAC[count] / 20);
            }

            for (count = 0; count < numberpts; count++)
            {
                Composite[count] = jw[count] * DAC[count];
                Composite[count] = Math.Log10(Composite[count]) * 20;
            }

            for (count = 0; count < numberpts; count++)
            {
                // imaginaryData is reused as scratch: the centred spectrum ComplexFFT left there
                // is replaced by the linear form of the unswapped Real, so bin k lines up with the
                // sinc and analog bins.
                imaginaryData[count] = Math.Pow(10, Real[count] / 20);
                SincArray[count] = Math.Pow(10, SincArray[count] / 20);
                Composite[count] = Math.Pow(10, Composite[count] / 20);
                // DAC is computed from Composite before Composite itself is overwritten, giving
                // the response without the digital filters.
                DAC[count] = SincArray[count] * Composite[count];
                DAC[count] = Math.Log10(DAC[count]) * 20;
                Composite[count] = imaginaryData[count] * SincArray[count] * Composite[count];
                Composite[count] = Math.Log10(Composite[count]) * 20;
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Reads a coefficient file from Resources\DigitalFilters: the first line must be
        /// KEY=exponent, and the integers between lines exactly "FILTER_START" and "FILTER_END" are
        /// each multiplied by 2^exponent and appended to filterList. Example: exponent −15 turns
        /// 32768 into 1.0. Only a missing file returns false; a bad number or an absent marker
        /// throws to the caller.
        /// </summary>
        private bool GetFilterCoefficients(string filterFilename, List<double> filterList)
        {
            List<double> tempCoef = new List<double>();
 
            string[] lineArr;
            
            double     finalCoefficientValue = 0;
            int    filterGain = 0;
            string line = null;
            
            string currentPath = AppDomain.CurrentDomain.BaseDirectory;
            string filterFilePath = Path.Combine(currentPath, "Resources\\DigitalFilters\\" + filterFilename);

            if (File.Exists(filterFilePath))
            {
                tempCoef.Clear();
                line = null;
                List<string> lineList = new List<string>();
                using (StreamReader file = new StreamReader(filterFilePath))
                {
                    while ((line = file.ReadLine()) != null)
                    {
                        lineList.Add(line);
                    }
                }
                
                lineArr = lineList[0].Split('=');
                filterGain = Int32.Parse(lineArr[1]);

                int i = 0;
                while (!lineList[i].Equals("FILTER_START"))
                {
                    i++;
                }
                i++;
                while (!lineList[i].Equals("FILTER_END"))
                {
                    tempCoef.Add(Int32.Parse(lineList[i]));
                    i++;
                }

                // Necessary to not disrupt the TxNetwork - GUI is bipolar
                for (i = 0; i < tempCoef.Count; i++)
                {
                    finalCoefficientValue = Math.Pow(2, filterGain) * tempCoef[i];
                    // Appended, not replaced, so the Rx and Tx clear methods must empty filterList
                    // first.
                    filterList.Add(finalCoefficientValue);
                }
            }
            else
            {
                return false;
            }
            return true;
        }
    }
}
