/*
 * Generates and checks 24-digit serial numbers tied to a user name, shown as four dash-separated
 * groups of six digits. Slot 9 holds a license-type digit and slots 18 to 20 hold a three-digit
 * checksum. The other fields are placed by SetChars, which walks forward over unused slots by a
 * given step count, and Validate reads them back with GetChars using the same walk in the same
 * field order. Those fields are a two-digit step count in slots 0 and 1, then name length mod 10,
 * a random step, the state digit, another random step and two name-sum digits. Every remaining
 * slot gets a random digit, and the sum of those digits is the checksum.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PriveNex.Licensing
{
    internal class SerialNumberValidator
    {
        /// <summary>
        /// Writes each element in the range from begin up to end to its rotated index. Target and
        /// source are the same array, so the writes land in the caller's array.
        /// </summary>
        private static int[] Rotate(int begin, int end, int rotation, int[] source)
        {
            int[] target = source;
            for (int i = begin; i < end; i++)
            {
                target[Rotate(i, begin, end, rotation)] = source[i];
            }
            return target;
        }

        private static bool[] Rotate(int begin, int end, int rotation, bool[] source)
        {
            bool[] target = source;
            for (int i = begin; i < end; i++)
            {
                target[Rotate(i, begin, end, rotation)] = source[i];
            }
            return target;
        }

        /// <summary>
        /// Maps an index inside the range to (index + rotation) modulo the range width. Indexes
        /// outside the range come back unchanged.
        /// </summary>
        private static int Rotate(int index, int start, int end, int rotation)
        {
            if (index >= start && index <= end)
            {
                return (index + rotation) % (end - start);
            }
            else
            {
                return index;
            }
        }

        /// <summary>
        /// Reads length digits from unused slots and marks each one used. The first digit is
        /// reached by stepping offset times from start, each step going to the next unused slot
        /// above, or to the lowest unused slot when none lies above. Offset 0 reads start itself,
        /// and each later digit is one step further. start is updated so the next call continues
        /// the walk. For example, Validate begins with slots 0 and 1 unused, so offset 0 and length
        /// 2 read slot 0 and then slot 1.
        /// </summary>
        private static string GetChars(ref int start, int offset, int length, ref int[] source, ref bool[] used)
        {
            string tr = "";

            //get offset...
            int realStart = start;
            for (int i = 0; i < length; i++)
            {
                int tempPos = realStart;
                for (int j = 0; j < offset; j++)
                {
                    for (int x = 0; x < source.Length; x++)
                    {
                        if (!used[x] && ((x != realStart && tempPos == realStart) || x > realStart))
                        {
                            tempPos = x;
                            if (x > realStart)
                            {
                                break;
                            }
                        }
                    }
                    realStart = tempPos;
                }

                offset = 1;
                tr = tr + source[tempPos].ToString();

                used[tempPos] = true;
            }

            start = realStart;

            return tr;
        }

        /// <summary>
        /// Makes InitializePriveNexSettings do its work only once per process.
        /// </summary>
        private static bool _priveNexInitialized = false;
        private static bool _trialSerialNumberGenerated = false;

        public static bool TrialSerialNumberGenerated { get { return _trialSerialNumberGenerated; } }

        /// <summary>
        /// If this is the first time the app is run, this method will give it a default trial serial
        /// number and if there is no name associated with the serial number it will set it to 15 days free trial.
        /// </summary>
        internal static void InitializePriveNexSettings()
        {
            if (_priveNexInitialized) return;
            _priveNexInitialized = true;

            //Make sure all registry intities are up-to-date...
            ApplicationSettings.CheckRegistryForRegistration();

            //First run? Default values of application settings.
            if (ApplicationSettings.DateInstalled == null || ApplicationSettings.DateInstalled == "")
            {
                // First run is detected by an empty install date. A serial is then generated for
                // the fixed trial name and the date is stored, and Validate later measures the
                // 15-day limit from that date.
                ApplicationSettings.FirstTimeAppWasRun = true;
                //Generate a serial number for the user.. free trial.
                _trialSerialNumberGenerated = true;
                ApplicationSettings.DesktopUserName = "UNREGISTERED";
                ApplicationSettings.DesktopSerialNumber = GenerateSerial("UNREGISTERED", true);
                ApplicationSettings.DateInstalled = System.DateTime.Now.ToLongDateString();
            }

            //No user name... fall back to the trial registration.
            if (ApplicationSettings.DesktopUserName == null || ApplicationSettings.DesktopUserName == "")
            {
                // Also covers an expired or undatable trial, where Validate has blanked the name
                // and serial. A fresh trial serial is stored under the fixed name, but the install
                // date is kept.
                ApplicationSettings.DesktopUserName = "UNREGISTERED";
                ApplicationSettings.DesktopSerialNumber = GenerateSerial("UNREGISTERED", true);
            }
        }

        /// <summary>
        /// Uses the same walk as GetChars, writing each value into the slot reached, marking it
        /// used and moving start to it. For example, stepping 12 from slot 0 with slots 0, 1 and 9
        /// used passes 2 to 8 and then 10 to 14, landing on slot 14.
        /// </summary>
        private static void SetChars(int[] values, ref int start, int offset, ref int[] source, ref bool[] used)
        {
            int realStart = start;
            for (int i = 0; i < values.Length; i++)
            {
                int tempPos = realStart;
                for (int j = 0; j < offset; j++)
                {
                    for (int x = 0; x < source.Length; x++)
                    {
                        if (!used[x] && ((x != realStart && tempPos == realStart) || x > realStart))
                        {
                            tempPos = x;
                            if (x > realStart)
                            {
                                break;
                            }
                        }
                    }
                    realStart = tempPos;
                }

                offset = 1;
                source[tempPos] = values[i];

                used[tempPos] = true;
                start = tempPos;
            }
        }

        private static void SetChar(int value, ref int start, int offset, ref int[] source, ref bool[] used)
        {
            SetChars(new int[] { value }, ref start, offset, ref source, ref used);
        }

        internal static string GenerateSerial(string name, bool tablet, bool trial)
        {
            // Spaces are removed and the name is lowercased. When trial is set the name is
            // replaced by the fixed trial name, and names shorter than 6 characters throw.
            name = name.Replace(" ", "").ToLower().Trim();

            if (trial)
            {
                name = "UNREGISTERED";
            }

            if (name.Length < 6)
            {
                throw new Exception("Name must be at least 6 characters long.");
            }

            // Seeded from the current millisecond, so calls at different moments give different
            // random digits.
            Random rand = new Random(System.DateTime.Now.Millisecond);
            // Step count from 10 to 23. Its two digits go in slots 0 and 1, and it sets how far
            // the walk goes to the name-length digit.
            int offset = rand.Next(10, 24);

            int[] values = new int[24];
            bool[] sourceUsed = new bool[24];
            sourceUsed[9] = true;       //License +
            sourceUsed[18] = true;      //checksum
            sourceUsed[19] = true;
            sourceUsed[20] = true;

            // License digit in slot 9: 3, 2 or 1 according to the trial and tablet flags,
            // otherwise a random 4 to 8. TabletSerial treats 1 and 2 as tablet.
            if (trial && !tablet)
            {
                values[9] = 3; //desktop full license
            }
            else if (trial & tablet)
                values[9] = 2; //tablet full license
            else if (!trial & tablet)
                values[9] = 1;  //tablet, but generated by registration
            else if (!trial && !tablet)
                values[9] = rand.Next(4, 9);

            int posCurr = 0;
            values[0] = Convert.ToInt32(offset.ToString().Substring(0, 1));
            values[1] = Convert.ToInt32(offset.ToString().Substring(1, 1));

            sourceUsed[0] = true;
            sourceUsed[1] = true;

            SetChar(name.Length % 10, ref posCurr, offset, ref values, ref sourceUsed);

            int off = rand.Next(1, 9);

            // Each random step count from 1 to 8 is stored one slot along the walk, and the field
            // after it is placed that many steps further on.
            SetChar(off, ref posCurr, 1, ref values, ref sourceUsed);
            // State digit 1, which Validate requires.
            SetChar(1, ref posCurr, off, ref values, ref sourceUsed); //license state
            off = rand.Next(1, 9);  //offset for version number next

            SetChar(off, ref posCurr, 1, ref values, ref sourceUsed);

            int nameSum = 0;

            for (int i = 0; i < name.Length; i++)
            {
                nameSum += Convert.ToInt32(Encoding.UTF8.GetBytes(name.Substring(i, 1))[0]);
            }

            // Adds the first UTF-8 byte of each character and keeps the result mod 100 as two
            // digits. For example, abcdef sums to 597, which gives 97.
            string strNameSum = (nameSum % 100).ToString();

            if (strNameSum.Length == 1)
                strNameSum = "0" + strNameSum;

            SetChar(Convert.ToInt32(strNameSum.Substring(0, 1)), ref posCurr, off, ref values, ref sourceUsed);
            SetChar(Convert.ToInt32(strNameSum.Substring(1, 1)), ref posCurr, 1, ref values, ref sourceUsed);

            int valueSum = 0;

            // Every slot still unused gets a random digit from 0 to 8, and the total becomes the
            // checksum.
            for (int i = 0; i < values.Length; i++)
            {
                if (!sourceUsed[i])
                {
                    values[i] = rand.Next(0, 9);
                    valueSum += values[i];
                }
            }

            // At most 12 slots are random, each at most 8, so the sum stays below 100. A two-digit
            // sum gains a leading zero, e.g. 47 becomes 047.
            string check = valueSum.ToString();
            if (check.Length == 2)
                check = "0" + check;
            values[18] = Convert.ToInt32(check.Substring(0, 1));
            values[19] = Convert.ToInt32(check.Substring(1, 1));
            values[20] = Convert.ToInt32(check.Substring(2, 1));

            // Joins the 24 digits as four groups of six separated by dashes.
            return GetSection(values, 0) + "-" + GetSection(values, 1) + "-" + GetSection(values, 2) + "-" + GetSection(values, 3);
        }

        internal static string GenerateSerial(string name, bool trial)
        {
            return GenerateSerial(name, false, true);
        }

        private static string GetSection(int[] values, int section)
        {
            string tr = "";
            for (int i = 0; i < 6; i++)
            {
                tr += values[(i + (section * 6))].ToString();
            }
            return tr;
        }

        /// <summary>
        /// Index 9 is the license slot only in the dash-free form of the serial. Values 1 and 2
        /// mark tablet licenses.
        /// </summary>
        internal static bool TabletSerial(string serial)
        {
            return serial.ToCharArray()[9].ToString() == "2" || serial.ToCharArray()[9].ToString() == "1";
        }

        /// <summary>
        /// Rereads the fields in generation order and compares name length mod 10, the state digit,
        /// the name sum and the checksum. Any exception, such as a non-digit character, yields
        /// false. As a side effect, an expired or undatable trial clears the stored user name and
        /// serial.
        /// </summary>
        internal static bool Validate(string Name, string Serial)
        {
            try
            {
                if (Name == null || Serial == null)
                {
                    return false;
                }

                //Some things need to be ignored...
                Name = Name.Replace(" ", "").ToLower().Trim();
                Serial = Serial.Replace("-", "");

                DateTime dt;

                //Person has been using this app for 15 days... ignore this serial number...
                if (Name == "unregistered")
                {
                    // The 15-day trial counts from the stored install date. If that date cannot be
                    // parsed, the trial is cleared as well.
                    if (DateTime.TryParse(ApplicationSettings.DateInstalled, out dt))
                    {
                        if (dt.AddDays(15) < System.DateTime.Now)
                        {
                            // If 15 have passed, the reg has expired
                            ApplicationSettings.DesktopUserName = "";
                            ApplicationSettings.DesktopSerialNumber = "";
                        }
                        else
                        {
                            // Switches to the same uppercase trial name that GenerateSerial
                            // substitutes, so length and byte sum match.
                            Name = "UNREGISTERED";
                        }
                    }
                    else
                    {
                        // this happens if date/time settings are not correct
                        ApplicationSettings.DesktopUserName = "";
                        ApplicationSettings.DesktopSerialNumber = "";
                    }
                }

                if (Serial.Length != 24)
                {
                    return false;
                }

                // Marks the same reserved slots as GenerateSerial, so GetChars skips them and
                // reaches the same positions.
                int[] values = new int[24];
                bool[] sourceUsed = new bool[24];
                sourceUsed[9] = true;
                sourceUsed[18] = true;
                sourceUsed[19] = true;
                sourceUsed[20] = true;

                for (int i = 0; i < 24; i++)
                {
                    values[i] = Convert.ToInt32(Serial.Substring(i, 1));
                }

                int curpos = 0;

                // Reads slots 0 and 1 as the first step count, then each later field using the
                // step count read just before it, mirroring the SetChar calls.
                string strLength = GetChars(ref curpos, 0, 2, ref values, ref sourceUsed);
                string strOffset1 = GetChars(ref curpos, Convert.ToInt32(strLength), 1, ref values, ref sourceUsed);
                string strOffset2 = GetChars(ref curpos, 1, 1, ref values, ref sourceUsed);
                string state = GetChars(ref curpos, Convert.ToInt32(strOffset2), 1, ref values, ref sourceUsed);
                string strOffset3 = GetChars(ref curpos, 1, 1, ref values, ref sourceUsed);
                string namesum = GetChars(ref curpos, Convert.ToInt32(strOffset3), 2, ref values, ref sourceUsed);

                if (Convert.ToInt32(strOffset1) != (Name.Trim().Length % 10))
                {
                    return false;
                }

                if (state != "1")
                {
                    return false;
                }

                int nameSum = 0;

                for (int i = 0; i < Name.Length; i++)
                {
                    nameSum += Convert.ToInt32(Encoding.UTF8.GetBytes(Name.Substring(i, 1))[0]);
                }

                string strNameSum = nameSum.ToString();

                if (strNameSum.Length == 1)
                {
                    strNameSum = "0" + strNameSum;
                }
                else
                {
                    // Keeps the last two digits, which equals mod 100 for sums of two digits or
                    // more.
                    strNameSum = strNameSum.Substring(strNameSum.Length - 2);
                }

                if (namesum != strNameSum)
                {
                    return false;
                }

                int valueSum = 0;

                // Adds up the slots still unused after the walk, which are the ones GenerateSerial
                // filled at random.
                for (int i = 0; i < values.Length; i++)
                {
                    if (!sourceUsed[i])
                    {
                        valueSum += values[i];
                    }
                }

                string checkSum = valueSum.ToString();
                if (checkSum.Length == 2)
                {
                    checkSum = "0" + checkSum;
                }
                if (checkSum != values[18].ToString() + values[19].ToString() + values[20].ToString())
                {
                    return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
    }


}
