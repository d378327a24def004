using System;
using System.Runtime.InteropServices;

namespace PlanetFinder
{
    /// <summary>
    /// Switches the screen backlight through the device's power manager. Forcing it off keeps a
    /// power requirement on the backlight device until it is given back.
    /// </summary>
    public class Backlight
    {
        private const int D4 = 4;
        private const int POWER_NAME = 0x00000001;
        private const int POWER_FORCE = 0x00001000;

        [DllImport("coredll.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SetPowerRequirement(string device, int deviceState, int deviceFlags, IntPtr systemState, int stateFlags);

        [DllImport("coredll.dll")]
        private static extern int ReleasePowerRequirement(IntPtr handle);

        private static IntPtr handle = IntPtr.Zero;

        /// <summary>
        /// False forces the backlight off (state D4); true releases that requirement, so the
        /// backlight is on again. Repeated calls with the same value change nothing.
        /// </summary>
        public static void Enable(bool enable)
        {
            if (enable)
            {
                if (handle != IntPtr.Zero)
                {
                    ReleasePowerRequirement(handle);
                    handle = IntPtr.Zero;
                }
            }
            else if (handle == IntPtr.Zero)
            {
                handle = SetPowerRequirement("BKL1:", D4, POWER_NAME | POWER_FORCE, IntPtr.Zero, 0);
            }
        }
    }
}
