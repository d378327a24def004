// Stand-in for the Windows Mobile SDK's managed GPS sample (Microsoft.WindowsMobile.Samples.Location),
// which reads the GPS intermediate driver of the device. Here the receiver is a text file named by
// the environment variable PLANETFINDER_GPS, one fix a line:
//   latitude,longitude,satellites in view,satellites used,UTC time as yyyy-MM-ddTHH:mm:ssZ
// with '.' as the decimal mark. An empty field is reported as not valid.
using System;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Microsoft.WindowsMobile.Samples.Location
{
    public enum GpsServiceState
    {
        Off,
        On
    }

    public class GpsDeviceState
    {
        private GpsServiceState deviceState;

        public GpsDeviceState(GpsServiceState deviceState)
        {
            this.deviceState = deviceState;
        }

        public GpsServiceState DeviceState
        {
            get { return deviceState; }
        }
    }

    public class GpsPosition
    {
        private static readonly CultureInfo cultureInfo = new CultureInfo("en-US");

        public double Latitude;
        public bool LatitudeValid;
        public double Longitude;
        public bool LongitudeValid;
        public int SatellitesInViewCount;
        public bool SatellitesInViewCountValid;
        public int SatelliteCount;
        public bool SatelliteCountValid;
        /// <summary>
        /// UTC. Without a valid time from the receiver it is the machine's UTC clock.
        /// </summary>
        public DateTime Time = DateTime.UtcNow;
        public bool TimeValid;

        /// <summary>
        /// Reads one line of the fix file; a field that is empty or not a number is not valid.
        /// </summary>
        public GpsPosition(string line)
        {
            string[] fields = line.Split(',');
            LatitudeValid = fields.Length > 0 && double.TryParse(fields[0], NumberStyles.Float, cultureInfo, out Latitude);
            LongitudeValid = fields.Length > 1 && double.TryParse(fields[1], NumberStyles.Float, cultureInfo, out Longitude);
            SatellitesInViewCountValid = fields.Length > 2 && int.TryParse(fields[2], NumberStyles.Integer, cultureInfo, out SatellitesInViewCount);
            SatelliteCountValid = fields.Length > 3 && int.TryParse(fields[3], NumberStyles.Integer, cultureInfo, out SatelliteCount);
            DateTime time;
            if (fields.Length > 4 && DateTime.TryParseExact(fields[4].Trim(), "yyyy-MM-ddTHH:mm:ssZ", cultureInfo,
                DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out time))
            {
                Time = time;
                TimeValid = true;
            }
        }
    }

    public class LocationChangedEventArgs : EventArgs
    {
        private GpsPosition position;

        public LocationChangedEventArgs(GpsPosition position)
        {
            this.position = position;
        }

        public GpsPosition Position
        {
            get { return position; }
        }
    }

    public class DeviceStateChangedEventArgs : EventArgs
    {
        private GpsDeviceState deviceState;

        public DeviceStateChangedEventArgs(GpsDeviceState deviceState)
        {
            this.deviceState = deviceState;
        }

        public GpsDeviceState DeviceState
        {
            get { return deviceState; }
        }
    }

    public delegate void LocationChangedEventHandler(object sender, LocationChangedEventArgs args);
    public delegate void DeviceStateChangedEventHandler(object sender, DeviceStateChangedEventArgs args);

    public class Gps
    {
        private const string FileVariable = "PLANETFINDER_GPS";

        public event LocationChangedEventHandler LocationChanged;
        public event DeviceStateChangedEventHandler DeviceStateChanged;

        private ManualResetEvent closed;

        public bool Opened
        {
            get { return closed != null; }
        }

        /// <summary>
        /// Starts reading the fix file on a background thread: the device state first, then one
        /// position a second.
        /// </summary>
        public void Open()
        {
            if (closed != null)
            {
                return;
            }
            closed = new ManualResetEvent(false);
            Thread reader = new Thread(Read);
            reader.IsBackground = true;
            reader.Start(closed);
        }

        /// <summary>
        /// Stops the reader without waiting for it, since it may be inside a handler that waits
        /// for the calling thread.
        /// </summary>
        public void Close()
        {
            if (closed != null)
            {
                closed.Set();
                closed = null;
            }
        }

        private void Read(object state)
        {
            ManualResetEvent stop = (ManualResetEvent)state;
            StreamReader reader;
            try
            {
                reader = new StreamReader(Environment.GetEnvironmentVariable(FileVariable));
            }
            catch (Exception)
            {
                RaiseDeviceState(stop, GpsServiceState.Off);
                return;
            }
            using (reader)
            {
                RaiseDeviceState(stop, GpsServiceState.On);
                string line;
                while (!stop.WaitOne(0) && (line = reader.ReadLine()) != null)
                {
                    LocationChangedEventHandler handler = LocationChanged;
                    if (handler != null)
                    {
                        handler(this, new LocationChangedEventArgs(new GpsPosition(line)));
                    }
                    if (stop.WaitOne(1000))
                    {
                        break;
                    }
                }
            }
        }

        private void RaiseDeviceState(ManualResetEvent stop, GpsServiceState deviceState)
        {
            DeviceStateChangedEventHandler handler = DeviceStateChanged;
            if (handler != null && !stop.WaitOne(0))
            {
                handler(this, new DeviceStateChangedEventArgs(new GpsDeviceState(deviceState)));
            }
        }
    }
}
