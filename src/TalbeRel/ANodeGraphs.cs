/*
 * Builds and refreshes Windows Forms charts that show one node's radio statistics and sensor
 * readings. The statistics come from the OTABuf byte array through the OTAPacketParts accessors.
 * Sensor readings come from Sensor objects. Each graph has a Config method that creates named
 * chart areas and series, and an Update method that later finds them by the same names. Config
 * must run on a chart before its Update; otherwise the name lookup throws and the empty catch ends
 * the update. Several methods read the ExtendedStatisticsBytes app setting to choose how many
 * series, slices and labels to use, so Config and Update must see the same value. Each public
 * method catches and discards every exception, so a failure part-way leaves the chart holding
 * whatever had already been added or removed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using ValnoLio;
using ValnoLio.Classes;
using System.Configuration;

namespace TalbeRel
{
    /// <summary>
    /// Holds no fields. All state lives in the Chart passed in and is keyed by area and series
    /// names, so an Update method works only on a chart prepared by the matching Config method.
    /// </summary>
    public static class ANodeGraphs
    {
        /// <summary>
        /// A share's text cut to its first four characters, "33.333" giving "33.3"; shorter text,
        /// such as "50", is kept whole.
        /// </summary>
        private static string FirstFourChars(string Share)
        {
            // The cut counts characters and does not round, so "66.666" gives "66.6" rather than
            // "66.7". A null Share throws here; callers pass the ToString of a float.
            return Share.Length > 4 ? Share.Substring(0, 4) : Share;
        }

        /// <summary>
        /// Sets up two stacked chart areas, each holding one series: packet counts in the first and
        /// the error ratio in the second. If the chart already has an area named "MainArea1", the
        /// first Add fails because the name is taken, and the catch ends the method before anything
        /// else is set.
        /// </summary>
        public static void ConfigPERGraph(Chart AChart)
        {
            try
            {
                AChart.ChartAreas.Add("MainArea1");

                //--Configure style for the main graph area
                AChart.ChartAreas["MainArea1"].AxisX.IsMarginVisible = false;
                // The grid line colour and dash style are set, but the grid itself is turned off
                // on the next line, so they show only if the grid is enabled later.
                AChart.ChartAreas["MainArea1"].AxisX.MajorGrid.LineColor = Color.Lime;
                AChart.ChartAreas["MainArea1"].AxisX.MajorGrid.Enabled = false;
                AChart.ChartAreas["MainArea1"].AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
                // X labels are hidden because the points are added with Y values only, so X is
                // just the point index.
                AChart.ChartAreas["MainArea1"].AxisX.LabelStyle.Enabled = false;
                AChart.ChartAreas["MainArea1"].AxisX.Enabled = AxisEnabled.True;

                
                //---AxisY for Area1
                AChart.ChartAreas["MainArea1"].AxisY.Enabled = AxisEnabled.True;
                // The blue Y labels of the first area match the blue TotalPacksSeries, so each
                // axis can be read against its line; the second area repeats this with OrangeRed.
                AChart.ChartAreas["MainArea1"].AxisY.LabelStyle.ForeColor =  Color.Blue;               
                AChart.ChartAreas["MainArea1"].AxisY.LabelStyle.Font = new Font("Tahoma", 7F);
            
                AChart.ChartAreas["MainArea1"].AxisX.MajorGrid.Enabled = false;
                AChart.ChartAreas["MainArea1"].AxisY.MajorGrid.Enabled = false;

                // The second area is added after the first, so the library stacks it below the
                // first in the default layout.
                AChart.ChartAreas.Add("MainArea2");
                AChart.ChartAreas["MainArea2"].AxisX.IsMarginVisible = false;
                AChart.ChartAreas["MainArea2"].AxisX.MajorGrid.Enabled = false;
                AChart.ChartAreas["MainArea2"].AxisY.MajorGrid.Enabled = false;
                AChart.ChartAreas["MainArea2"].AxisX.LabelStyle.Enabled = false;
                AChart.ChartAreas["MainArea2"].AxisX.Enabled = AxisEnabled.True;

                ////---AxisY2 for Area2
                AChart.ChartAreas["MainArea2"].AxisY.Enabled = AxisEnabled.True;
                AChart.ChartAreas["MainArea2"].AxisY.LabelStyle.ForeColor = Color.OrangeRed;                
                AChart.ChartAreas["MainArea2"].AxisY.LabelStyle.Font = new Font("Tahoma", 7F);
                AChart.ChartAreas["MainArea2"].BackColor = Color.White;

                AChart.BackColor = Color.White;

                //--Setup the series for total msgs and pkt err ratio
                AChart.Series.Add("TotalPacksSeries");
                // Total packets are drawn as points and the ratio as a line. Both use their area's
                // primary axes, so they need separate areas to get separate Y scales.
                AChart.Series["TotalPacksSeries"].ChartType = SeriesChartType.FastPoint;
                AChart.Series["TotalPacksSeries"].XAxisType = AxisType.Primary;
                AChart.Series["TotalPacksSeries"].YAxisType = AxisType.Primary;
                AChart.Series["TotalPacksSeries"].BorderWidth = 3;
                AChart.Series["TotalPacksSeries"].Color = Color.Blue;
                AChart.Series["TotalPacksSeries"].Enabled = true;
                // PointWidth and BarLabelStyle are custom properties set by name through the
                // indexer. Each series gets the same values as its partner.
                AChart.Series["TotalPacksSeries"]["PointWidth"] = "0.2";
                AChart.Series["TotalPacksSeries"]["BarLabelStyle"] = "Center";

                AChart.Series.Add("PERSeries");
                AChart.Series["PERSeries"].ChartType = SeriesChartType.FastLine;
                AChart.Series["PERSeries"].XAxisType = AxisType.Primary;
                AChart.Series["PERSeries"].YAxisType = AxisType.Primary;
                AChart.Series["PERSeries"].BorderWidth = 3;
                AChart.Series["PERSeries"].Color = Color.OrangeRed;
                AChart.Series["PERSeries"].Enabled = true;
                AChart.Series["PERSeries"]["PointWidth"] = "0.2";
                AChart.Series["PERSeries"]["BarLabelStyle"] = "Center";

                //---Assign chart area's to series
                AChart.Series["TotalPacksSeries"].ChartArea = "MainArea1";
                // Placing each series in its own area gives each its own Y axis. The counts and
                // the ratio can differ widely in size, and one shared axis would flatten the
                // smaller series.
                AChart.Series["PERSeries"].ChartArea = "MainArea2";

           
                //--Initial points
                AChart.Series["TotalPacksSeries"].Points.AddY(0);
                // Both series start with one zero point. Their point counts then stay equal as
                // long as each update adds one point to each, and the trimming in UpdatePERGraph
                // relies on that.
                AChart.Series["PERSeries"].Points.AddY(0);
            
                // Legends[0] assumes the chart already has a legend. With none, the index throws
                // and the catch ends the method after the series were set.
                AChart.Legends[0].Alignment = StringAlignment.Center;
                AChart.Legends[0].Docking = Docking.Top;

            }
            catch 
            {
                
            }
        }


        /// <summary>
        /// Adds one new sample to each of the two series and drops the oldest samples to keep a
        /// rolling window. With a 20-point limit and 19 kept after trimming, the count goes 1 after
        /// Config, then 2, 3 and so on up to 21. At 21 the loop removes two points from each
        /// series, leaving 19. Later calls grow the series to 20 and then 21 and trim back to 19,
        /// so the display holds 19 or 20 samples.
        /// </summary>
        public static void UpdatePERGraph(Chart AChart, ref byte[] OTABuf)
        {
            uint TotalPktsSentToSN = 0;
            float PER = 0;

            //--Max data points displayed on graph at any given time
            int MaxGraphDataPoints = 20;
            //--How many to leave in the graph after clearing it
            int DataPointsIfCleared = (MaxGraphDataPoints - 1);

            try
            {
                // Both values are read from the same buffer on every call; the stats layout inside
                // OTABuf is the business of OTAPacketParts.
                TotalPktsSentToSN = OTAPacketParts.StatsGetNoGoodMsgs(ref OTABuf);
                PER = OTAPacketParts.StatsGetPER(ref OTABuf);

                // The points get Y values only, so each new sample takes the next index on X and
                // the plot moves left as old points are removed.
                AChart.Series["TotalPacksSeries"].Points.AddY(TotalPktsSentToSN);
                AChart.Series["PERSeries"].Points.AddY(PER);

                // Only TotalPacksSeries is tested. The two series are added to and removed from in
                // pairs, so its count stands for both.
                if (AChart.Series["TotalPacksSeries"].Points.Count > MaxGraphDataPoints)
                {
                    // Series[0] is TotalPacksSeries on a chart set up by ConfigPERGraph, because
                    // that series was added first. Each pass removes index 0 from both series so
                    // their samples stay aligned.
                    while (AChart.Series[0].Points.Count > DataPointsIfCleared)
                    {
                        AChart.Series["TotalPacksSeries"].Points.RemoveAt(0);
                        AChart.Series["PERSeries"].Points.RemoveAt(0);
                    }
                }

                // Invalidate asks the control to repaint so the new points appear.
                AChart.Invalidate();
            }
            catch
            {
            }
        }


        /// <summary>
        /// Configure graph for the channel utilization graph.
        /// </summary>
        /// <param name="AChart"></param>
        /// <param name="IsFanMac"></param>
        public static void ConfigNodeChanActivityGraph(Chart AChart, bool IsFanMac = false)
        {
            // Builds one column series whose Y axis is fixed from 0 to 110. It then fills the
            // series through UpdateChActivityGraph with zeros, so the chart shows every channel
            // label from the start.
            try
            {
                AChart.ChartAreas.Add("MainArea");
                AChart.ChartAreas["MainArea"].BackColor = Color.White;
                AChart.BackColor = Color.White;
               
                AChart.ChartAreas["MainArea"].AxisX.IsMarginVisible = false;
                AChart.ChartAreas["MainArea"].AxisX.MajorGrid.Enabled = false;
                AChart.ChartAreas["MainArea"].AxisY.MajorGrid.Enabled = false;

                // Fixed Y limits stop the axis from rescaling each time new values arrive, so bar
                // heights stay comparable between updates.
                AChart.ChartAreas["MainArea"].AxisY.Minimum = 0;
                AChart.ChartAreas["MainArea"].AxisY.Maximum = 110;

                AChart.ChartAreas["MainArea"].AxisX.MajorGrid.LineColor = Color.Lime;
                AChart.ChartAreas["MainArea"].AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dot;
                AChart.ChartAreas["MainArea"].AxisX.LabelStyle.Enabled = true;
                AChart.ChartAreas["MainArea"].AxisX.Enabled = AxisEnabled.True;

                //---Initial data series bars            
                float[] ChSeries;
                
                AChart.Series.Add("ActSeries");
                AChart.Series["ActSeries"].ChartType = SeriesChartType.Column;
                
                // With IsFanMac the PointWidth property is left at the library default, so the 129
                // bars are not narrowed as the 9 bars are.
                if (IsFanMac == false)
                {
                    AChart.Series["ActSeries"]["PointWidth"] = "0.3";
                }

                AChart.Series["ActSeries"]["BarLabelStyle"] = "Center";
                // This placeholder point is removed right away, because UpdateChActivityGraph
                // clears the series before adding the channel bars.
                AChart.Series["ActSeries"].Points.AddY(0);

                AChart.ChartAreas["MainArea"].AxisY.LabelStyle.Font = new Font("Tahoma", 7F);
                AChart.ChartAreas["MainArea"].AxisX.LabelStyle.Font = new Font("Tahoma", 7F);

                if (IsFanMac == true)
                {
                    // The array length has to match the loop bound in UpdateChActivityGraph: 129
                    // entries with IsFanMac and 9 without. The same IsFanMac value is passed on at
                    // the end.
                    ChSeries = new float[129];

                    for (int i = 0; i < 129; i++)
                    {
                        ChSeries[i] = 0;
                    }
                }
                else
                {
                    ChSeries = new float[9];

                    for (int i = 0; i < 9; i++)
                    {
                        ChSeries[i] = 0;
                    }
                }

                // The first draw goes through the same path as later updates, so the channel
                // labels and bar count are set up in one place.
                UpdateChActivityGraph(AChart, ChSeries, IsFanMac);
            }
            catch 
            {
                
            }
        }


        /// <summary>
        /// Update the values displayed in the channel utilization graph.
        /// </summary>
        /// <param name="AChart"></param>
        /// <param name="DataSeries"></param>
        /// <param name="IsFanMac"></param>
        public static void UpdateChActivityGraph(Chart AChart, float[] DataSeries, bool IsFanMac=false)
        {
            // Rebuilds the bars from scratch on each call instead of appending to them. Channel i
            // gets the X label "Ch" followed by i, so the labels run from Ch0 to Ch8, or from Ch0
            // to Ch128 with IsFanMac. DataSeries needs at least that many entries; any extra
            // entries are ignored. For example, with IsFanMac false and DataSeries {5, 0, 40,
            // ...}, the result is a bar of 5 at Ch0, none at Ch1 and 40 at Ch2. If DataSeries is
            // too short, the loop throws at the first missing index, after the bars before it were
            // added.
            try
            {
                string ChNoStr = string.Empty;

                // Clearing first is what stops the bars from piling up across calls; without it
                // each update would add another full set of channels.
                AChart.Series["ActSeries"].Points.Clear();

                if (IsFanMac == true)
                {
                    for (int i = 0; i < 129; i++)
                    {
                        ChNoStr = "Ch" + (i).ToString();
                        // AddXY with a string X gives each bar its category label on the axis,
                        // which is why the X labels are enabled in ConfigNodeChanActivityGraph.
                        AChart.Series["ActSeries"].Points.AddXY(ChNoStr, DataSeries[i]);
                    }
                }
                else
                {
                    for (int i = 0; i < 9; i++)
                    {
                        ChNoStr = "Ch" + (i).ToString();
                        AChart.Series["ActSeries"].Points.AddXY(ChNoStr, DataSeries[i]);
                    }
                }

                AChart.Invalidate();
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Configure the Packet error ratio graph for this node.
        /// </summary>
        /// <param name="AChart"></param>
        public static void ConfigNodePERGraph(Chart AChart)
        {
            // Prepares a column chart with value labels on the bars but adds no points;
            // UpdateNodePERGraph supplies them. The series name matches the one in ConfigPERGraph,
            // but the two are used on different charts.
            try
            {
                AChart.ChartAreas.Add("MainArea");
                // The plot area is black while the control around it is white. The Lime dotted
                // grid colour is set for the X grid against this background.
                AChart.ChartAreas["MainArea"].BackColor = Color.Black;
                AChart.BackColor = Color.White;
                AChart.ChartAreas["MainArea"].AxisX.IsMarginVisible = false;

                AChart.ChartAreas["MainArea"].AxisX.MajorGrid.LineColor = Color.Lime;
                AChart.ChartAreas["MainArea"].AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dot;
                AChart.ChartAreas["MainArea"].AxisX.LabelStyle.Enabled = true;
                AChart.ChartAreas["MainArea"].AxisX.Enabled = AxisEnabled.True;

                AChart.Series.Add("PERSeries");
                AChart.Series["PERSeries"].ChartType = SeriesChartType.Column;
                AChart.Series["PERSeries"]["PointWidth"] = "0.6";
                // IsValueShownAsLabel prints each column's number on the bar, so the counts can be
                // read without an axis scale.
                AChart.Series["PERSeries"].IsValueShownAsLabel = true;
                AChart.Series["PERSeries"]["BarLabelStyle"] = "Center";
                
            }
            catch 
            {
                
            }
        }

       /// <summary>
       /// Update the node based PER graph.
       /// </summary>
       /// <param name="OTABuf"></param>
       /// <param name="AChart"></param>
        public static void UpdateNodePERGraph(ref byte[] OTABuf, Chart AChart)
        {
            try
            {
                // The three values and three labels are matched by position: Values[0] goes with
                // "Total", Values[1] with "Bad" and Values[2] with "Not sent".
                double[] Values = new double[3];
                string[] Labels = new string[3] { "Total", "Bad", "Not sent" };

                Values[0] = OTAPacketParts.StatsGetNoGoodMsgs(ref OTABuf);
                Values[1] = OTAPacketParts.StatsGetNoBadMsgs(ref OTABuf);
                Values[2] = OTAPacketParts.StatsGetNoMsgsNotSent(ref OTABuf);

                // DataBindXY replaces the series points with the bound arrays, so each call shows
                // exactly three columns rather than adding more.
                AChart.Series["PERSeries"].Points.DataBindXY(Labels, Values);
                AChart.Invalidate();
            }
            catch
            {
                
            }
        }


        /// <summary>
        /// Configure the radio exchange times graph (shows how long node has your external module
        /// in Tx/Rx/CCA)
        /// </summary>
        /// <param name="AChart"></param>
        public static void ConfigNodeExchangeTimes(Chart AChart)
        {
            try
            {
                // Sets up a doughnut with three equal placeholder slices, so the chart has
                // something to draw until UpdateExchangeTimesGraph binds real values.
                AChart.ChartAreas.Add("MainArea");
                AChart.ChartAreas["MainArea"].BackColor = Color.White;
                AChart.BackColor = Color.White;
                AChart.ChartAreas["MainArea"].AxisX.IsMarginVisible =false;

                AChart.Series.Add("ExchTimes");
                AChart.Series["ExchTimes"].ChartType = SeriesChartType.Doughnut;
                // DoughnutRadius and PieLabelStyle are custom properties: a 50 percent hole, and
                // slice labels drawn inside the ring.
                AChart.Series["ExchTimes"]["DoughnutRadius"] = "50";
                AChart.Series["ExchTimes"]["PieLabelStyle"] = "Inside";

                // The 33s are placeholders only. The doughnut draws slices in proportion to one
                // another, so three equal values give three equal slices.
                AChart.Series["ExchTimes"].Points.AddXY("Rx", 33);
                AChart.Series["ExchTimes"].Points.AddXY("Tx", 33);
                AChart.Series["ExchTimes"].Points.AddXY("CCA", 33);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Update the radio exchange times graph. These values represent the time in seconds
        /// that the node is active/listening & sending packets. 
        /// Used as an approximation of time taken using battery/energy.
        /// </summary>
        /// <param name="AChart"></param>
        /// <param name="OTABuf"></param>
        /// <param name="CompleteTimeLbl"></param>
        /// <param name="Is6lp"></param>
        public static void UpdateExchangeTimesGraph(Chart AChart, ref byte[] OTABuf, Label CompleteTimeLbl, bool Is6lp = false)
        {

            // Chooses one of three layouts. Without Is6lp, the slices are Rx, Tx and CCA with
            // plain labels, and the caption gives a total in ms. With Is6lp and the extended
            // setting, the slices are Tx, Rx and CCA with percent labels. With Is6lp alone, there
            // are two slices: TxTime shown as "Tx" and CCATime shown as "Rx". Labels and Values
            // must end up the same length for the binding near the end. If the
            // ExtendedStatisticsBytes setting is missing, the lookup returns null, ToString
            // throws, and nothing on the chart or label is changed.
            try
            {
                string[] Labels;

                // These two reads feed only the percentage text of the 6LP labels. In the non-6LP
                // path, Total is computed but not used.
                float TxTime = OTAPacketParts.StatsRadioTxTime(ref OTABuf, Is6lp);
                float CCATime = OTAPacketParts.StatsGetCCATime(ref OTABuf, Is6lp);
                // In the 6LP labels TxTime is shown as "Tx" and CCATime as "Rx".
                float Total = TxTime + CCATime;

                if (Is6lp == true)
                {
                    if (ConfigurationManager.AppSettings["ExtendedStatisticsBytes"].ToString().ToLower().Trim() == "true")
                    {
                        // The extended statistics hold their own CCA and Rx times, which take the
                        // place of the plain CCA time in the total and the labels.
                        float CCATime_6LP = OTAPacketParts.StatsGetCCATime_6LP(ref OTABuf, Is6lp);
                        float RxTime_6LP = OTAPacketParts.StatsGetRxTime_6LP(ref OTABuf, Is6lp);

                        Total = TxTime + CCATime_6LP + RxTime_6LP;

                        // Each share is a percentage of the three-way total. For example, Tx 2, Rx
                        // 1 and CCA 1 give a total of 4 and shares of "50", "25" and "25".
                        string Tx = FirstFourChars(((TxTime / Total) * 100).ToString());
                        string Rx = FirstFourChars(((RxTime_6LP / Total) * 100).ToString());
                        string Cca = FirstFourChars(((CCATime_6LP / Total) * 100).ToString());

                        Labels = new string[3] { "Tx " + Tx + "%", "Rx " + Rx + "%", "CCA " + Cca + "%" };
                    }
                    else
                    {
                       // When either time is zero, one share is 0 and the other is 100, so the
                       // untrimmed text is used; otherwise each share is cut to four characters.
                       if(TxTime==0 || CCATime==0)
                       {
                        Labels = new string[2] { "Tx " + ((TxTime / Total) * 100).ToString() + "%", 
                                                 "Rx " + ((CCATime / Total) * 100).ToString() + "%" };
                       }
                       else
                       {
                         Labels = new string[2] { "Tx " + FirstFourChars(((TxTime / Total) * 100).ToString()) + "%", 
                                                  "Rx " + FirstFourChars(((CCATime / Total) * 100).ToString()) + "%" };
                       }
                    }
                }
                else
                {
                    // Without 6LP the labels carry no percentages. The doughnut still sizes the
                    // slices from the values bound below.
                    Labels = new string[] { "Rx", "Tx", "CCA" };
                }

                // Each branch below sets a fresh array whose length and order match the Labels
                // chosen above: Rx, Tx, CCA for non-6LP; Tx, Rx, CCA for extended 6LP; Tx and CCA
                // for plain 6LP.
                double[] Values = new double[3];
                if (Is6lp == false)
                {
                    Values = new double[3];
                    Values[0] = OTAPacketParts.StatsGetRxTime(ref OTABuf, Is6lp);
                    Values[1] = OTAPacketParts.StatsRadioTxTime(ref OTABuf, Is6lp);
                    // The int cast drops the fraction of the CCA time, so 2.7 becomes 2 before it
                    // is stored as a double.
                    Values[2] = (int)OTAPacketParts.StatsGetCCATime(ref OTABuf, Is6lp);
                }
                else
                {
                    if (ConfigurationManager.AppSettings["ExtendedStatisticsBytes"].ToString().ToLower().Trim() == "true")
                    {
                        Values = new double[3];
                        Values[0] = OTAPacketParts.StatsRadioTxTime(ref OTABuf, Is6lp);
                        // Rx and CCA are cut to whole numbers by the int cast while Tx keeps its
                        // fraction, so a slice of 0.9 for Rx is drawn as 0.
                        Values[1] = (int)OTAPacketParts.StatsGetRxTime_6LP(ref OTABuf, Is6lp);
                        Values[2] = (int)OTAPacketParts.StatsGetCCATime_6LP(ref OTABuf, Is6lp);
                    }
                    else
                    {
                        // Only two values are bound here, which is why the colouring below checks
                        // the point count before touching a third slice.
                        Values = new double[2];
                        Values[0] = OTAPacketParts.StatsRadioTxTime(ref OTABuf, Is6lp);
                        Values[1] = (int)OTAPacketParts.StatsGetCCATime(ref OTABuf, Is6lp);
                    }
                }

                // The caption shows a sum in whole seconds for 6LP and the StatsTotalMsgTime value
                // in milliseconds otherwise. The padding is chosen from an int sum, and the text
                // is built from a second sum formatted with "0". For example, Tx 4.2, Rx 3 and CCA
                // 1 give ShownTotal 8, which gets two spaces, and the text 8.2 formatted as "8",
                // so the caption reads "  8s".
                if (Is6lp == true)
                {
                    if (ConfigurationManager.AppSettings["ExtendedStatisticsBytes"].ToString().ToLower().Trim() == "true")
                    {
                        // The digit count of the 6LP total displayed below picks the leading
                        // padding of the label.
                        int ShownTotal = (int)OTAPacketParts.StatsRadioTxTime(ref OTABuf, Is6lp)
                                  + (int)OTAPacketParts.StatsGetRxTime_6LP(ref OTABuf, Is6lp)
                                  + (int)OTAPacketParts.StatsGetCCATime_6LP(ref OTABuf, Is6lp);

                        // A sum of 1 to 9 gets two leading spaces and 10 to 99 gets one, which
                        // roughly right-aligns the text. 0 and values of 100 or more fall through
                        // to the unpadded form.
                        if (ShownTotal > 0 && ShownTotal < 10)
                        {
                            // The "0" format rounds the float sum to a whole number, so the
                            // caption shows no decimals.
                            CompleteTimeLbl.Text = "  "
                                  + (OTAPacketParts.StatsRadioTxTime(ref OTABuf, Is6lp) +
                                     (int)OTAPacketParts.StatsGetRxTime_6LP(ref OTABuf, Is6lp) +
                                     (int)OTAPacketParts.StatsGetCCATime_6LP(ref OTABuf, Is6lp)).ToString("0")
                                  + "s";
                        }
                        else if (ShownTotal >= 10 && ShownTotal < 100)
                        {
                            CompleteTimeLbl.Text = " "
                              + (OTAPacketParts.StatsRadioTxTime(ref OTABuf, Is6lp) +
                                 (int)OTAPacketParts.StatsGetRxTime_6LP(ref OTABuf, Is6lp) +
                                 (int)OTAPacketParts.StatsGetCCATime_6LP(ref OTABuf, Is6lp)).ToString("0")
                              + "s";
                        }
                        else
                        {
                            CompleteTimeLbl.Text = (OTAPacketParts.StatsRadioTxTime(ref OTABuf, Is6lp) +
                                 (int)OTAPacketParts.StatsGetRxTime_6LP(ref OTABuf, Is6lp) +
                                 (int)OTAPacketParts.StatsGetCCATime_6LP(ref OTABuf, Is6lp)).ToString("0")
                                 + "s";
                        }
                    }
                    else
                    {
                        // Without the extended bytes, the caption sums only Tx and the plain CCA
                        // time, the same two values bound to the chart.
                        int ShownTotal = (int)OTAPacketParts.StatsRadioTxTime(ref OTABuf, Is6lp)
                                  + (int)OTAPacketParts.StatsGetCCATime(ref OTABuf, Is6lp);

                        // The padding follows the digit count, with two spaces for 1 to 9 and one
                        // for 10 to 99.
                        if (ShownTotal > 0 && ShownTotal < 10)
                        {
                            CompleteTimeLbl.Text = "  "
                                  + (OTAPacketParts.StatsRadioTxTime(ref OTABuf, Is6lp) +
                                  (int)OTAPacketParts.StatsGetCCATime(ref OTABuf, Is6lp)).ToString("0")
                                  + "s";
                        }
                        else if (ShownTotal >= 10 && ShownTotal < 100)
                        {
                            CompleteTimeLbl.Text = " "
                              + (OTAPacketParts.StatsRadioTxTime(ref OTABuf, Is6lp) +
                              (int)OTAPacketParts.StatsGetCCATime(ref OTABuf, Is6lp)).ToString("0")
                              + "s";
                        }
                        else
                        {
                            CompleteTimeLbl.Text = (OTAPacketParts.StatsRadioTxTime(ref OTABuf, Is6lp) +
                                 (int)OTAPacketParts.StatsGetCCATime(ref OTABuf, Is6lp)).ToString("0")
                                 + "s";
                        }
                    }
                }
                else
                {
                    // Rounds to whole milliseconds through the "0" format; for example, 12.6 is
                    // shown as "13ms".
                    CompleteTimeLbl.Text = OTAPacketParts.StatsTotalMsgTime(ref OTABuf, Is6lp).ToString("0") + "ms";
                }

                // DataBindXY replaces the placeholder slices from ConfigNodeExchangeTimes, or the
                // slices of the previous call, with the new labels and values.
                AChart.Series["ExchTimes"].Points.DataBindXY(Labels, Values);

                // The non-extended 6LP path binds only two points, so the third colour is set only
                // when there is a third point.
                if (Is6lp == true)
                {
                    // Fixed colours are set only for 6LP. Non-6LP slices keep the chart's default
                    // palette colours.
                    AChart.Series["ExchTimes"].Points[0].Color = Color.Red;
                    AChart.Series["ExchTimes"].Points[1].Color = Color.Orange;
                    if (AChart.Series["ExchTimes"].Points.Count > 2)
                        AChart.Series["ExchTimes"].Points[2].Color = Color.Yellow;
                }

                AChart.Invalidate();
            }
            catch
            {

            }
        }



        //Active graph node
        public static void ConfigActiveGraph(Chart AChart)
        {
            // Builds a single 100 percent stacked bar in which each series is one segment. The
            // segments stack in the order the series are added: Sleep1, then Sleep2 when present,
            // then Tx, then Rx. Sleep2 exists only when ExtendedStatisticsBytes reads "true".
            // UpdateActiveGraph uses Sleep2 only under the same setting, so the setting must not
            // change between the two calls.
            try
            {
                AChart.ChartAreas.Add("MainArea");
                AChart.ChartAreas["MainArea"].BackColor = Color.White;
                AChart.BackColor = Color.White;
                AChart.ChartAreas["MainArea"].AxisX.IsMarginVisible = false;
                // The bar is a single category, so X labels would add nothing.
                AChart.ChartAreas["MainArea"].AxisX.LabelStyle.Enabled = false;

                AChart.Series.Add("ExchTimesSleep1");
                // StackedBar100 scales the segments to fill the full bar width whatever their sum.
                // UpdateActiveGraph still sends whole percentages that add up to 100.
                AChart.Series["ExchTimesSleep1"].ChartType = SeriesChartType.StackedBar100;
                if (ConfigurationManager.AppSettings["ExtendedStatisticsBytes"].ToString().ToLower().Trim() == "true")
                {
                    AChart.Series.Add("ExchTimesSleep2");
                    AChart.Series["ExchTimesSleep2"].ChartType = SeriesChartType.StackedBar100;
                }
                AChart.Series.Add("ExchTimesTx");
                AChart.Series["ExchTimesTx"].ChartType = SeriesChartType.StackedBar100;
                AChart.Series.Add("ExchTimesRx");
                AChart.Series["ExchTimesRx"].ChartType = SeriesChartType.StackedBar100;

                // Black borders separate the segments. The colours chosen next match the per-point
                // colours UpdateActiveGraph sets.
                AChart.Series["ExchTimesSleep1"].BorderColor = Color.Black;
                if (ConfigurationManager.AppSettings["ExtendedStatisticsBytes"].ToString().ToLower().Trim() == "true")
                {
                    AChart.Series["ExchTimesSleep2"].BorderColor = Color.Black;
                }
                AChart.Series["ExchTimesTx"].BorderColor = Color.Black;
                AChart.Series["ExchTimesRx"].BorderColor = Color.Black;

                AChart.Series["ExchTimesSleep1"].Color = Color.Green;
                if (ConfigurationManager.AppSettings["ExtendedStatisticsBytes"].ToString().ToLower().Trim() == "true")
                {
                    AChart.Series["ExchTimesSleep2"].Color = Color.Blue;
                }
                AChart.Series["ExchTimesTx"].Color = Color.Red;
                AChart.Series["ExchTimesRx"].Color = Color.Orange;

                // These legend texts are set again in UpdateActiveGraph, where the extended layout
                // renames the first one "Sleep time 1".
                AChart.Series["ExchTimesSleep1"].LegendText = "Sleep time";
                if (ConfigurationManager.AppSettings["ExtendedStatisticsBytes"].ToString().ToLower().Trim() == "true")
                {
                    AChart.Series["ExchTimesSleep2"].LegendText = "Sleep time 2";
                }
                AChart.Series["ExchTimesTx"].LegendText = "Tx time";
                AChart.Series["ExchTimesRx"].LegendText = "Rx time";
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the times with the 6LP flag and turns them into whole-number percentages for one
        /// stacked bar. It also writes the total sleep share into lblSleeptime. The label is made
        /// visible first, so it shows even if a later step throws.
        /// </summary>
        public static void UpdateActiveGraph(Chart AChart, ref byte[] OTABuf, Label lblSleeptime)
        {
            try
            {
                lblSleeptime.Visible = true;
                // In the plain layout, the value read by StatsGetRxTime fills the sleep segment,
                // and CCATime fills the "Active Rx" segment.
                float SleepTime = OTAPacketParts.StatsGetRxTime(ref OTABuf, true);
                float TxTime = OTAPacketParts.StatsRadioTxTime(ref OTABuf, true);
                float CCATime = OTAPacketParts.StatsGetCCATime(ref OTABuf, true);
                float Total = SleepTime + TxTime + CCATime;

                // Read in both layouts but used only in the extended one, where it fills the
                // "Active Rx" segment.
                float Extended_RunningTime = OTAPacketParts.StatsGetRxTime_6LP(ref OTABuf, true);
                float Extended_SleepTime;

                if (ConfigurationManager.AppSettings["ExtendedStatisticsBytes"].ToString().ToLower().Trim() == "true")
                {
                    // The extended statistics split the sleep time in two; SleepTime holds the
                    // first from here on.
                    SleepTime = OTAPacketParts.StatsGetSleepTime1_6LP(ref OTABuf, true);
                    Extended_SleepTime = OTAPacketParts.StatsGetSleepTime2_6LP(ref OTABuf, true);
                    // The extended total leaves out CCATime and counts the two sleep parts, Tx and
                    // the running time.
                    Total = SleepTime + Extended_SleepTime + TxTime + Extended_RunningTime;


                    string LabelSleepTime1;
                    string LabelSleepTime2;
                    string LabelActiveTx;
                    string LabelActiveRx;

                    // Any zero time gives a short ToString result such as "0". In that case the
                    // full, untrimmed percentages are used; otherwise each is cut to four characters.
                    if (TxTime == 0 || Extended_RunningTime == 0
                        || SleepTime == 0 || Extended_SleepTime == 0)
                    {
                        LabelSleepTime1 = "Sleep 1" + ((SleepTime / Total) * 100).ToString() + "%";
                        LabelSleepTime2 = "Sleep 2" + ((Extended_SleepTime / Total) * 100).ToString() + "%";
                        LabelActiveTx = "Active Tx" + ((TxTime / Total) * 100).ToString() + "%";
                        LabelActiveRx = "Active Rx" + ((Extended_RunningTime / Total) * 100).ToString() + "%";
                    }
                    else
                    {
                        LabelSleepTime1 = "Sleep 1" + FirstFourChars(((SleepTime / Total) * 100).ToString()) + "%";
                        LabelSleepTime2 = "Sleep 2" + FirstFourChars(((Extended_SleepTime / Total) * 100).ToString()) + "%";
                        LabelActiveTx = "Active Tx" + FirstFourChars(((TxTime / Total) * 100).ToString()) + "%";
                        LabelActiveRx = "Active Rx" + FirstFourChars(((Extended_RunningTime / Total) * 100).ToString()) + "%";
                    }

                    // Each share is cut to a whole number by the int cast. The Rx segment below
                    // takes whatever is left of 100, so the four segments always add up to exactly
                    // 100. For example, 50, 30, 15 and 5 give a total of 100 and shares of 50, 30
                    // and 15, leaving 5 for Rx. Times of 1, 1, 1 and 1 give 25 for each.
                    Single Share = ((SleepTime / Total) * 100);
                    int Sleep1Share = (int)Share;
                    Share = ((Extended_SleepTime / Total) * 100);
                    int Sleep2Share = (int)Share;
                    Share = ((TxTime / Total) * 100);
                    int TxShare = (int)Share;

                    // Combines both sleep parts for the caption. For example, 50 and 30 out of 100
                    // give 80, whose text "80" is short enough to be kept whole, so the caption
                    // reads "Sleep time (80 %)".
                    float TotalSleep = ((SleepTime + Extended_SleepTime) / Total) * 100;

                    // With a zero total the shares above have no meaning, so the bar is not
                    // redrawn. The previous segments stay, and the caption drops its number.
                    if (Total != 0)
                    {
                        //Tx start chart

                        AChart.Series["ExchTimesSleep1"].Points.Clear();
                        // Each series is cleared to keep exactly one point per series, so the
                        // chart shows one stacked bar rather than a growing row of bars.
                        AChart.Series["ExchTimesSleep2"].Points.Clear();
                        AChart.Series["ExchTimesTx"].Points.Clear();
                        AChart.Series["ExchTimesRx"].Points.Clear();

                        // Rx is given the remainder, so the truncation of the other shares adds up
                        // in Rx's segment. For example, shares of 33.3, 33.3 and 33.3 give 33, 33,
                        // 33 and 1.
                        AChart.Series["ExchTimesSleep1"].Points.AddXY("Sleep 1", Sleep1Share);
                        AChart.Series["ExchTimesSleep2"].Points.AddXY("Sleep 2", Sleep2Share);
                        AChart.Series["ExchTimesTx"].Points.AddXY("Active Tx", TxShare);
                        AChart.Series["ExchTimesRx"].Points.AddXY("Active Rx", (100 - (Sleep1Share + Sleep2Share + TxShare)));

                        // Per-point colours match the series colours set in ConfigActiveGraph,
                        // keeping the legend and the bar consistent.
                        AChart.Series["ExchTimesSleep1"].Points[0].Color = Color.Green;
                        AChart.Series["ExchTimesSleep2"].Points[0].Color = Color.Blue;
                        AChart.Series["ExchTimesTx"].Points[0].Color = Color.Red;
                        AChart.Series["ExchTimesRx"].Points[0].Color = Color.Orange;
                        AChart.Invalidate();

                        lblSleeptime.Text = "Sleep time (" + FirstFourChars(TotalSleep.ToString()) + " %)";
                    }
                    else
                    {
                        lblSleeptime.Text = "Sleep time (%)";
                    }



                    // The legend placement and texts are set on every update, so a chart whose
                    // legend was changed elsewhere is brought back to this layout.
                    AChart.Legends[0].Alignment = StringAlignment.Center;
                    AChart.Legends[0].Docking = Docking.Top;
                    AChart.Series["ExchTimesSleep1"].LegendText = "Sleep time 1";
                    AChart.Series["ExchTimesSleep2"].LegendText = "Sleep time 2";
                    AChart.Series["ExchTimesTx"].LegendText = "Tx time";
                    AChart.Series["ExchTimesRx"].LegendText = "Rx time";
                }
                else
                {
                    string LabelSleepTime1;
                    string LabelActiveTx;
                    string LabelActiveRx;

                    // A zero time gives a short percentage string, so this branch keeps the full
                    // text; otherwise each share is cut to four characters.
                    if (TxTime == 0 || CCATime == 0 || SleepTime == 0)
                    {
                        LabelSleepTime1 = "Sleep " + ((SleepTime / Total) * 100).ToString() + "%";
                        LabelActiveTx = "Active Tx" + ((TxTime / Total) * 100).ToString() + "%";
                        LabelActiveRx = "Active Rx" + ((CCATime / Total) * 100).ToString() + "%";
                    }
                    else
                    {
                        LabelSleepTime1 = "Sleep " + FirstFourChars(((SleepTime / Total) * 100).ToString()) + "%";
                        LabelActiveTx = "Active Tx" + FirstFourChars(((TxTime / Total) * 100).ToString()) + "%";
                        LabelActiveRx = "Active Rx" + FirstFourChars(((CCATime / Total) * 100).ToString()) + "%";
                    }

                    // Same scheme in the plain layout with three segments. For example, sleep 7,
                    // Tx 2 and CCA 1 give a total of 10 and shares of 70 and 20, leaving 10 for
                    // "Active Rx". Times of 1, 1 and 1 give 33, 33 and 34.
                    Single SleepPercent = ((SleepTime / Total) * 100);
                    int SleepShare = (int)SleepPercent;
                    float TxPercent = ((TxTime / Total) * 100);
                    int TxShare = (int)TxPercent;

                    // For non-negative times, testing that any time is nonzero is the same as
                    // testing for a nonzero total, which guards the division results used below.
                    if (TxTime != 0 || CCATime != 0 || SleepTime != 0)
                    {
                        //Tx start chart

                        AChart.Series["ExchTimesSleep1"].Points.Clear();
                        // Sleep2 is not touched here because ConfigActiveGraph creates it only
                        // under the extended setting.
                        AChart.Series["ExchTimesTx"].Points.Clear();
                        AChart.Series["ExchTimesRx"].Points.Clear();

                        AChart.Series["ExchTimesSleep1"].Points.AddXY("Sleep", SleepShare);
                        AChart.Series["ExchTimesTx"].Points.AddXY("Active Tx", TxShare);
                        AChart.Series["ExchTimesRx"].Points.AddXY("Active Rx", (100 - (SleepShare + TxShare)));

                        AChart.Series["ExchTimesSleep1"].Points[0].Color = Color.Green;
                        AChart.Series["ExchTimesTx"].Points[0].Color = Color.Red;
                        AChart.Series["ExchTimesRx"].Points[0].Color = Color.Orange;
                        AChart.Invalidate();

                        // SleepPercent keeps its fraction for the caption, so the caption can show
                        // "66.6" while the bar segment holds 66.
                        lblSleeptime.Text = "Sleep time (" + FirstFourChars(SleepPercent.ToString()) + " %)";
                    }
                    else
                    {
                        lblSleeptime.Text = "Sleep time (%)";
                    }


                    AChart.Legends[0].Alignment = StringAlignment.Center;
                    AChart.Legends[0].Docking = Docking.Top;
                    AChart.Series["ExchTimesSleep1"].LegendText = "Sleep time";
                    AChart.Series["ExchTimesTx"].LegendText = "Tx time";
                    AChart.Series["ExchTimesRx"].LegendText = "Rx time";
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Update the node active radio time. These values show the number of milliseconds
        /// a node was either receiving/transmitting or not. Actual current used is very 
        /// dependent upon chipset and configuration.
        /// </summary>
        /// <param name="AChart"></param>
        /// <param name="OTABuf"></param>
        public static void UpdateNodeTimesGraph(Chart AChart, ref byte[] OTABuf)
        {
            // Replaces every series on the chart with one new series of three Y-only points: total
            // message time, Tx time, and CCA time cut to a whole number.
            float TotalMsgTime = 0;
            float TxTime = 0;
            float CCATime = 0;

            try
            {
                // The new series is created before the chart is cleared and takes the library's
                // default chart type, since none is set.
                Series s = new System.Windows.Forms.DataVisualization.Charting.Series();

                TotalMsgTime = OTAPacketParts.StatsTotalMsgTime(ref OTABuf);
                TxTime = OTAPacketParts.StatsRadioTxTime(ref OTABuf);
                CCATime = (int)OTAPacketParts.StatsGetCCATime(ref OTABuf);

                // Clearing removes any named series a Config method added. An Update method that
                // looks up those names on this chart will find nothing afterwards.
                AChart.Series.Clear();

                s.Points.Add(new double[] { TotalMsgTime });
                s.Points.Add(new double[] { TxTime });
                s.Points.Add(new double[] { CCATime });

                AChart.Series.Add(s);
                // ResetAutoValues makes the chart recompute its automatic axis ranges for the new
                // values instead of keeping the ranges worked out for the old series.
                AChart.ResetAutoValues();
                AChart.Invalidate();
            }
            catch 
            {
                
            }
        }

        /// <summary>
        /// Configure the rssi, cca & tx power graph
        /// </summary>
        /// <param name="RSSITxChart"></param>
        public static void ConfigRSSITxGraph(Chart RSSITxChart)
        {
            // Sets up three lines on one area with two Y scales: RSSI and CCA use the primary axis
            // from -130 to 30, and TxPwr uses the secondary axis from -20 to 110. Each line gets
            // one starting point, so all three begin with equal point counts for the trimming in
            // UpdateRSSITxGraph.
            try
            {
                RSSITxChart.ChartAreas.Add("MainArea");

                RSSITxChart.ChartAreas["MainArea"].AxisX.IsMarginVisible = false;
                RSSITxChart.ChartAreas["MainArea"].AxisX.MajorGrid.LineColor = Color.Lime;
                RSSITxChart.ChartAreas["MainArea"].AxisX.MajorGrid.Enabled = false;
                RSSITxChart.ChartAreas["MainArea"].AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
                RSSITxChart.ChartAreas["MainArea"].AxisX.LabelStyle.Enabled = true;
                RSSITxChart.ChartAreas["MainArea"].AxisX.Enabled = AxisEnabled.True;

                //---AxisY for first series RSSI & CCA
                RSSITxChart.ChartAreas["MainArea"].AxisY.Minimum = -130;
                // Fixed limits keep the scale steady as new samples arrive; values outside the
                // range are drawn beyond the plot bounds.
                RSSITxChart.ChartAreas["MainArea"].AxisY.Maximum = 30;               
                RSSITxChart.ChartAreas["MainArea"].AxisY.Enabled = AxisEnabled.True;               
                RSSITxChart.ChartAreas["MainArea"].AxisY.LabelStyle.ForeColor = Color.OrangeRed;
                RSSITxChart.ChartAreas["MainArea"].AxisY.LabelStyle.Font = new Font("Tahoma", 7F);

                
                //---AxisY2 for 2nd series Tx Pwr
                RSSITxChart.ChartAreas["MainArea"].AxisY2.Minimum = -20;
                RSSITxChart.ChartAreas["MainArea"].AxisY2.Maximum = 110;
                RSSITxChart.ChartAreas["MainArea"].AxisY2.Enabled = AxisEnabled.True;
                RSSITxChart.ChartAreas["MainArea"].AxisY2.LabelStyle.ForeColor = Color.Blue;
                RSSITxChart.ChartAreas["MainArea"].AxisY2.LabelStyle.Font = new Font("Tahoma", 7F);
                // Only the secondary axis draws a grid, in dotted Lime, so the grid lines follow
                // the TxPwr scale.
                RSSITxChart.ChartAreas["MainArea"].AxisY2.MajorGrid.Enabled = true;
                RSSITxChart.ChartAreas["MainArea"].AxisY2.MajorGrid.LineColor = Color.Lime;
                RSSITxChart.ChartAreas["MainArea"].AxisY2.MajorGrid.LineDashStyle = ChartDashStyle.Dot;

                RSSITxChart.ChartAreas["MainArea"].BackColor = Color.White;
                RSSITxChart.BackColor = Color.White;

                //--Setup the series for Tx power, RSSI and CCA level
                RSSITxChart.Series.Add("TxPwr");
                // TxPwr is added first, so it is Series[0] on this chart, which is the series the
                // trim loop in UpdateRSSITxGraph checks.
                RSSITxChart.Series["TxPwr"].ChartType = SeriesChartType.Spline;
                RSSITxChart.Series["TxPwr"].XAxisType = AxisType.Primary;
                // The Secondary Y axis type places TxPwr on AxisY2 with its own limits, while RSSI
                // and CCA share the primary axis.
                RSSITxChart.Series["TxPwr"].YAxisType = AxisType.Secondary;
                RSSITxChart.Series["TxPwr"].BorderWidth = 3;
                RSSITxChart.Series["TxPwr"].Color = Color.Blue;
                RSSITxChart.Series["TxPwr"].Enabled = true;
                
                RSSITxChart.Series.Add("RSSI");
                RSSITxChart.Series["RSSI"].ChartType = SeriesChartType.Spline;
                RSSITxChart.Series["RSSI"].XAxisType = AxisType.Primary;
                RSSITxChart.Series["RSSI"].YAxisType = AxisType.Primary;
                RSSITxChart.Series["RSSI"].BorderWidth = 3;
                RSSITxChart.Series["RSSI"].Color = Color.OrangeRed;
                RSSITxChart.Series["RSSI"].Enabled = true;

                RSSITxChart.Series.Add("CCA");
                RSSITxChart.Series["CCA"].ChartType = SeriesChartType.Spline;
                RSSITxChart.Series["CCA"].XAxisType = AxisType.Primary;
                RSSITxChart.Series["CCA"].YAxisType = AxisType.Primary;
                RSSITxChart.Series["CCA"].BorderWidth = 3;
                RSSITxChart.Series["CCA"].Color = Color.Magenta;
                RSSITxChart.Series["CCA"].Enabled = true;

                ////--Initial points
                RSSITxChart.Series["RSSI"].Points.AddY(-80);
                RSSITxChart.Series["CCA"].Points.AddY(-80);
                // The start values -80, -80 and 100 lie inside their axis ranges, so the first
                // point is drawn inside the plot.
                RSSITxChart.Series["TxPwr"].Points.AddY(100);               

            }
            catch 
            {

            }
        }


        /// <summary>
        /// Adds one sample to each of the three lines and keeps a rolling window of 19 or 20
        /// points, as in UpdatePERGraph. When the RSSI count reaches 21, points are removed from
        /// all three series until Series[0], which is TxPwr, has 19. The three counts move
        /// together, so all three end at 19.
        /// </summary>
        public static void UpdateRSSITxGraph(Chart RSSITxChart, ref byte[] OTABuf)
        {
            // The starting values are overwritten before any use. If a read throws, the catch
            // means no point is added to any series.
            int RssiVal = -80;
            int CcaVal = -80;
            int TxPwrVal = 0;
            
            //--Max data points displayed on graph at any given time
            int MaxGraphDataPoints = 20;
            //--How many to leave in the graph after clearing it
            int DataPointsIfCleared = (MaxGraphDataPoints - 1);

            try
            {
                //--Get RSSI value
                RssiVal = OTAPacketParts.StatsGetRSSI(ref OTABuf);
                //--Get Tx power used
                TxPwrVal = OTAPacketParts.StatsGetTxPwr(ref OTABuf);
                //--Get the CCA level used
                CcaVal = OTAPacketParts.StatsGetCCALevel(ref OTABuf);

                // One point goes to each series on every call. That keeps the counts equal, so
                // testing RSSI and looping on Series[0] describe the same length.
                RSSITxChart.Series["RSSI"].Points.AddY(RssiVal);
                RSSITxChart.Series["CCA"].Points.AddY(CcaVal);
                RSSITxChart.Series["TxPwr"].Points.AddY(TxPwrVal);

                //if same number of points in both graphs
                if (RSSITxChart.Series["RSSI"].Points.Count > MaxGraphDataPoints)
                {
                    //--only drawing bytes received graph as both graph points
                    //match at any given time
                    while (RSSITxChart.Series[0].Points.Count > DataPointsIfCleared)
                    {
                        RSSITxChart.Series["RSSI"].Points.RemoveAt(0);
                        RSSITxChart.Series["CCA"].Points.RemoveAt(0);
                        RSSITxChart.Series["TxPwr"].Points.RemoveAt(0);
                    }
                }

                RSSITxChart.Invalidate();
            }
            catch
            {
            }
        }


        /// <summary>
        /// Configure the node sensor graph.
        /// </summary>
        /// <param name="ObjSensorChart"></param>
        public static void ConfigSensorGraph(Chart ObjSensorChart)
        {
            // Prepares three spline series named Value1 to Value3 on the primary Y axis, with no
            // points; UpdateSensorGraph adds them. AxisY2 is styled and turned on with a dotted
            // grid, but none of the three series is placed on it.
            try
            {
                ObjSensorChart.ChartAreas.Add("MainArea");

                
                ObjSensorChart.ChartAreas["MainArea"].AxisX.IsMarginVisible = false;
                ObjSensorChart.ChartAreas["MainArea"].AxisX.MajorGrid.LineColor = Color.Yellow;
                ObjSensorChart.ChartAreas["MainArea"].AxisX.MajorGrid.Enabled = false;
                ObjSensorChart.ChartAreas["MainArea"].AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
                ObjSensorChart.ChartAreas["MainArea"].AxisX.LabelStyle.Enabled = true;
                ObjSensorChart.ChartAreas["MainArea"].AxisX.Enabled = AxisEnabled.True;

                //---AxisY 
                ObjSensorChart.ChartAreas["MainArea"].AxisY.Enabled = AxisEnabled.True;
                ObjSensorChart.ChartAreas["MainArea"].AxisY.LabelStyle.ForeColor = Color.Black;
                ObjSensorChart.ChartAreas["MainArea"].AxisY.LabelStyle.Font = new Font("Tahoma", 7F);


                //-----AxisY2 
                ObjSensorChart.ChartAreas["MainArea"].AxisY2.Enabled = AxisEnabled.True;
                ObjSensorChart.ChartAreas["MainArea"].AxisY2.LabelStyle.ForeColor = Color.Blue;
                ObjSensorChart.ChartAreas["MainArea"].AxisY2.LabelStyle.Font = new Font("Tahoma", 7F);
                ObjSensorChart.ChartAreas["MainArea"].AxisY2.MajorGrid.Enabled = true;
                ObjSensorChart.ChartAreas["MainArea"].AxisY2.MajorGrid.LineColor = Color.Yellow;
                ObjSensorChart.ChartAreas["MainArea"].AxisY2.MajorGrid.LineDashStyle = ChartDashStyle.Dot;

                ObjSensorChart.ChartAreas["MainArea"].BackColor = Color.White;
                ObjSensorChart.BackColor = Color.White;

                //--Setup 3 Datapoints tring to plot simultaniously 
                ObjSensorChart.Series.Add("Value1");
                // All three series share the primary axes, so readings of very different size
                // share one scale.
                ObjSensorChart.Series["Value1"].ChartType = SeriesChartType.Spline;
                ObjSensorChart.Series["Value1"].XAxisType = AxisType.Primary;
                ObjSensorChart.Series["Value1"].YAxisType = AxisType.Primary;
                ObjSensorChart.Series["Value1"].BorderWidth = 2;
                ObjSensorChart.Series["Value1"].Color = Color.Red;
                ObjSensorChart.Series["Value1"].Enabled = true;

                ObjSensorChart.Series.Add("Value2");
                ObjSensorChart.Series["Value2"].ChartType = SeriesChartType.Spline;
                ObjSensorChart.Series["Value2"].XAxisType = AxisType.Primary;
                ObjSensorChart.Series["Value2"].YAxisType = AxisType.Primary;
                ObjSensorChart.Series["Value2"].BorderWidth = 2;
                ObjSensorChart.Series["Value2"].Color = Color.Green;
                ObjSensorChart.Series["Value2"].Enabled = true;

                ObjSensorChart.Series.Add("Value3");
                ObjSensorChart.Series["Value3"].ChartType = SeriesChartType.Spline;
                ObjSensorChart.Series["Value3"].XAxisType = AxisType.Primary;
                ObjSensorChart.Series["Value3"].YAxisType = AxisType.Primary;
                ObjSensorChart.Series["Value3"].BorderWidth = 2;
                ObjSensorChart.Series["Value3"].Color = Color.Blue;
                ObjSensorChart.Series["Value3"].Enabled = true;

            }
            catch
            {

            }
        }


        /// <summary>
        /// Update the node sensor graph.
        /// </summary>
        /// <param name="SensorChart"></param>
        /// <param name="objSensor"></param>
        public static void UpdateSensorGraph(Chart SensorChart, Sensor objSensor)
        {
            // Adds the latest sensor reading to the chart, with the current time of day as the X
            // label. A "SINGLE_MARK" sample carries up to three numbers, one for each series. A
            // "STR_MARK" sample whose first string contains "LED" is turned into on and off flags
            // and handed to UpdateLEDGraph. Each series is trimmed to at most 500 points on its
            // own, since Value2 and Value3 may get fewer samples than Value1. The legend texts
            // come from graphLegend, which needs at least three entries.
            float Value1 = 0;
            float Value2 = 0;
            float Value3 = 0;

            // With 500 as the limit and 499 kept, a series that reaches 501 points is trimmed back
            // to 499.
            int MaxGraphDataPoints = 500;
            int DataPointsIfCleared = (MaxGraphDataPoints - 1);
            float[] SensorData;

            try
            {
                // The legends for Value2 and Value3 are hidden first and shown again only when a
                // sample carries that many values. After an LED report rebuilt the chart these
                // series are gone, and the sample is dropped in the catch.
                SensorChart.Series["Value2"].IsVisibleInLegend = false;
                SensorChart.Series["Value3"].IsVisibleInLegend = false;
                // The two DataMark checks are not exclusive in form, but one string can equal only
                // one of the two marks, so at most one branch runs.
                if (objSensor.DataMark == "SINGLE_MARK")
                {
                    if (objSensor.data != null)
                    {

                        // An empty data array throws here, before any point is added, and the
                        // catch leaves Value2 and Value3 hidden in the legend.
                        Value1 = objSensor.data[0];
                        // For example, data {21.5, 40} at 14:03:07 adds 21.5 to Value1 and 40 to
                        // Value2, both at X "14:03:07", and shows only those two in the legend.
                        SensorChart.Series["Value1"].Points.AddXY(DateTime.Now.ToString("HH:mm:ss"), Value1);
                        if (objSensor.data.Length > 1)
                        {
                            SensorChart.Series["Value2"].IsVisibleInLegend = true;
                            Value2 = objSensor.data[1];
                            SensorChart.Series["Value2"].Points.AddXY(DateTime.Now.ToString("HH:mm:ss"), Value2);
                        }
                        if (objSensor.data.Length > 2)
                        {
                            SensorChart.Series["Value3"].IsVisibleInLegend = true;
                            Value3 = objSensor.data[2];
                            SensorChart.Series["Value3"].Points.AddXY(DateTime.Now.ToString("HH:mm:ss"), Value3);
                        }
                    }
                }
                if (objSensor.DataMark == "STR_MARK")
                {
                    if (objSensor.strdata != null)
                    {
                        string Title;
                        Title = objSensor.strdata[0];

                        // An LED report is recognised when the first string contains "LED".
                        // UpdateLEDGraph then rebuilds this chart, removing the Value1 to Value3
                        // series, so the lookups that follow throw into the catch.
                        if (Title.ToUpper().Contains("LED"))
                        {
                            // One flag slot per string, each starting at 0, meaning off.
                            SensorData = new float[objSensor.strdata.Length];
                            int index = 0;

                            foreach (var value in objSensor.strdata)
                            {
                                if (value != null)
                                {
                                    
                                    // A string without "OFF", in any case, marks its LED as on.
                                    // The single character at index 3 is read as the LED number,
                                    // so "LED1" sets slot 0 and "LED3" sets slot 2. The strings
                                    // {"LED1", "LED2 OFF", "LED3"} give {1, 0, 1}. A number larger
                                    // than the array length, or a non-digit at index 3, throws,
                                    // and UpdateLEDGraph is then not called.
                                    if (!value.ToUpper().Contains("OFF"))
                                    {
                                        int Num = Convert.ToInt32(value.Substring(3, 1));
                                        SensorData[Num - 1] = 1;
                                    }
                                }
                                index++;
                            }
                            UpdateLEDGraph(SensorChart, SensorData);
                        }
                    }
                }

                // Each series is trimmed on its own count, because a sample may carry only one or
                // two values and the series grow at different rates.
                if (SensorChart.Series["Value1"].Points.Count > MaxGraphDataPoints)
                {
                    while (SensorChart.Series["Value1"].Points.Count > DataPointsIfCleared)
                    {
                        SensorChart.Series["Value1"].Points.RemoveAt(0);
                    }
                }

                if (SensorChart.Series["Value2"].Points.Count > MaxGraphDataPoints)
                {
                    while (SensorChart.Series["Value2"].Points.Count > DataPointsIfCleared)
                    {
                        SensorChart.Series["Value2"].Points.RemoveAt(0);
                    }
                }

                if (SensorChart.Series["Value3"].Points.Count > MaxGraphDataPoints)
                {
                    while (SensorChart.Series["Value3"].Points.Count > DataPointsIfCleared)
                    {
                        SensorChart.Series["Value3"].Points.RemoveAt(0);
                    }
                }

                SensorChart.Legends[0].Alignment = StringAlignment.Center;
                SensorChart.Legends[0].Docking = Docking.Top;
                // Legend texts come from the sensor on every call. A graphLegend with fewer than
                // three entries throws here, after the points were already added and trimmed.
                SensorChart.Series["Value1"].LegendText = objSensor.graphLegend[0];
                SensorChart.Series["Value2"].LegendText = objSensor.graphLegend[1];
                SensorChart.Series["Value3"].LegendText = objSensor.graphLegend[2];
            }
            catch
            {
            }
        }


        /// <summary>
        /// Clears every series and chart area and rebuilds a column chart with one bar per LED,
        /// whatever the chart held before. The Y axis is fixed from 0 to 1 with a step of 1, so
        /// each bar is either empty or full height. Bar i is labelled "LED" followed by i + 1 and
        /// takes DataSeries[i] as its height.
        /// </summary>
        public static void UpdateLEDGraph(Chart AChart, float[] DataSeries)
        {
            try
            {
                // After this the chart holds only "MainArea" and "ActSeries", so lookups of series
                // added by other Config methods on this chart fail.
                AChart.Series.Clear();
                AChart.ChartAreas.Clear();

                AChart.ChartAreas.Add("MainArea");
                AChart.ChartAreas["MainArea"].BackColor = Color.White;
                AChart.BackColor = Color.White;

                AChart.ChartAreas["MainArea"].AxisX.IsMarginVisible = false;
                AChart.ChartAreas["MainArea"].AxisX.MajorGrid.Enabled = false;
                AChart.ChartAreas["MainArea"].AxisY.MajorGrid.Enabled = false;

                AChart.ChartAreas["MainArea"].AxisY.Minimum = 0;
                AChart.ChartAreas["MainArea"].AxisY.Interval = 1;
                // Interval 1 with limits 0 and 1 gives exactly two Y labels, one at 0 and one at
                // 1.
                AChart.ChartAreas["MainArea"].AxisY.Maximum = 1;

                AChart.ChartAreas["MainArea"].AxisX.MajorGrid.LineColor = Color.Lime;
                AChart.ChartAreas["MainArea"].AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dot;
                AChart.ChartAreas["MainArea"].AxisX.LabelStyle.Enabled = true;
                AChart.ChartAreas["MainArea"].AxisX.Enabled = AxisEnabled.True;

                //---Initial data series bars            
                
                AChart.Series.Add("ActSeries");
                AChart.Series["ActSeries"].ChartType = SeriesChartType.Column;
                AChart.Series["ActSeries"]["PointWidth"] = "0.3";
                AChart.Series["ActSeries"]["BarLabelStyle"] = "Center";
                AChart.Series["ActSeries"].Points.AddY(0);

                // The format's sections apply to positive, negative and zero values, so the label
                // at 1 reads ON and the label at 0 reads OFF.
                AChart.ChartAreas["MainArea"].AxisY.LabelStyle.Format = "{0:ON;5;OFF}";
                AChart.ChartAreas["MainArea"].AxisX.LabelStyle.Font = new Font("Tahoma", 7F);
                                
                string LEDNoStr = string.Empty;

                AChart.Series["ActSeries"].Points.Clear();

                // The bars follow DataSeries position, so the flags built in UpdateSensorGraph,
                // where slot 0 holds LED1, line up with the "LED1" label.
                for (int i = 0; i < DataSeries.Length; i++)
                {
                    LEDNoStr = "LED" + (i + 1).ToString();
                    AChart.Series["ActSeries"].Points.AddXY(LEDNoStr, DataSeries[i]);
                }

                AChart.Invalidate();
            }
            catch
            {

            }
        }


    }
}
