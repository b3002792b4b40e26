// Stand-in for the phone's accelerometer (Microsoft.Devices.Sensors on Windows Phone).
// A desktop has no such sensor, so it reports NotSupported and never raises ReadingChanged.
using System;

namespace Microsoft.Devices.Sensors
{
    public enum SensorState
    {
        NotSupported,
        Ready
    }

    public class AccelerometerReadingEventArgs : EventArgs
    {
        public double X { get; set; }
    }

    public class Accelerometer
    {
        public SensorState State
        {
            get { return SensorState.NotSupported; }
        }

        public event EventHandler<AccelerometerReadingEventArgs> ReadingChanged;

        // There is no sensor to start.
        public void Start()
        {
        }

        // Nor to stop.
        public void Stop()
        {
        }
    }
}
