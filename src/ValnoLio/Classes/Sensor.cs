/*
 * Describes one sensor kind: its node name, marker kind and count, units, type label, three
 * graph-legend labels and chart number. InitSenors returns a fixed list of fourteen sensors whose
 * index values run from 0 to 13 in list order.
 */
using System.Collections.Generic;

namespace ValnoLio.Classes
{
    public class Sensor
    {
        /// <summary>
        /// Every new sensor starts not included and on chart 0; omitted legend units default to "".
        /// </summary>
        public Sensor(int index, string SensorName, string DataMark, int NoOfMarks, string units, string Type, string unit1 = "", string unit2 = "", string unit3 = "")
        {
            this.index = index;
            this.SensorName = SensorName;
            this.isIncluded = false;
            this.DataMark = DataMark;
            this.NoOfMarks = NoOfMarks;
            this.units = units;
            this.Type = Type;
            // The legend always has exactly three entries, padded with empty strings, so code can
            // index 0..2 for any sensor.
            this.graphLegend = new List<string> { unit1, unit2, unit3 };
            this.ChartNo = 0;
        }

        public int index { get; set; } //The sensor number in AnodeDevice.SensorList[]
        public string SensorName { get; set; } // The sensor strings as they are sent from node
        public string Type { get; set; }
        public bool isIncluded { get; set; } // here it is used by applications to specify which sensors are tracked in this run
        public string DataMark { get; set; }
        public int NoOfMarks { get; set; } // MID markers in messages
        /// <summary>
        /// data and strdata are not set by the constructor and stay null until assigned.
        /// </summary>
        public float[] data { get; set; } // Data for float sensors
        public string[] strdata { get; set; } // DAta for string sensors BCC, SSA, BootLoader, SleepTime
        public string units { get; set; }
        public List<string> graphLegend { get; set; }
        public int ChartNo { get; set; }

        public static List<Sensor> InitSenors()
        {
            //Create list of Anode sensors, the list does not include the information sensors, BCR, BCC, SSA, SleepTime and BootManager
            Sensor asens;
            List<Sensor> sens = new List<Sensor>();
            // LED is the only entry with STR_MARK and the only one with eight marks.
            asens = new Sensor(0, "LED", "STR_MARK", 8, "On//Off", "LED", "");
            sens.Add(asens);
            // string.Format("{0}°", "") yields just "°", so the units become "°C".
            asens = new Sensor(1, "ADT75", "SINGLE_MARK", 1, string.Format("{0}°", "") + "C", "Temperature", "Temperature in" + string.Format("{0}°", "") + "C");
            sens.Add(asens);
            asens = new Sensor(2, "ADXL362", "SINGLE_MARK", 3, "Coordinates", "Accelerometer", "X(mg)", "Y(mg)", "Z(mg)");
            sens.Add(asens);
            asens = new Sensor(3, "ADXL345", "SINGLE_MARK", 3, "Coordinates", "Accelerometer", "X(mg)", "Y(mg)", "Z(mg)");
            sens.Add(asens);
            asens = new Sensor(4, "SHT21", "SINGLE_MARK", 2, string.Empty, "Temp And Relative Humidity", "Temperature in" + string.Format("{0}°", "") + "C", "Humidity in %RH");
            sens.Add(asens);
            asens = new Sensor(5, "AD7151", "SINGLE_MARK", 1, "pF", "Proximity", "Proximity pF");
            sens.Add(asens);
            asens = new Sensor(6, "ALS", "SINGLE_MARK", 1, string.Empty, "Light", "Light in Lumen");
            sens.Add(asens);
            asens = new Sensor(7, "PIR", "SINGLE_MARK", 1, string.Empty, "Infrared", "Infrared");
            sens.Add(asens);
            asens = new Sensor(8, "EVAL_POT", "SINGLE_MARK", 1, "MK", "Potentiometer", "Potentiometer  in Ω ");
            sens.Add(asens);
            asens = new Sensor(9, "ADT7310", "SINGLE_MARK", 1, string.Format("{0}°", "") + "C", "Temperature", "Temperature in" + string.Format("{0}°", "") + "C");
            sens.Add(asens);
            asens = new Sensor(10, "PModJSTK", "SINGLE_MARK", 3, "Coordinates", "Joystick", "X", "Y", "Z");
            sens.Add(asens);
            asens = new Sensor(11, "VOS", "SINGLE_MARK", 1, string.Empty, string.Empty, "Occupancy On//Off");
            sens.Add(asens);
            // No legend units are passed, so both of the last two sensors get three empty legend
            // labels.
            asens = new Sensor(12, "ADIS16480", "SINGLE_MARK", 1, string.Empty, string.Empty);
            sens.Add(asens);
            asens = new Sensor(13, "BMP280", "SINGLE_MARK", 1, string.Empty, string.Empty);
            sens.Add(asens);
            return sens;
        }
    }
}
