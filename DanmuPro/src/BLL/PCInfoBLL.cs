// Machine info for the overlays: CPU/memory use, DPI to pixels, OS bitness.
using System;
using System.Diagnostics;

namespace DanmuPro.BLL
{
    public static class PCInfoBLL
    {
        private static PerformanceCounter _cpuCounter;

        /// <summary>WPF units (1/96 inch) to screen pixels at the system DPI.</summary>
        public static double ConvertDPIToPixels(double value)
        {
            using (var graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                // At 144 DPI, 10 units become 10 * 144 / 96 = 15 pixels; at 96 DPI values are
                // unchanged.
                return value * graphics.DpiX / 96.0;
            }
        }

        /// <summary>Total CPU use as "NN%"; empty when it cannot be read.</summary>
        public static string GetCPUData()
        {
            try
            {
                if (_cpuCounter == null)
                {
                    _cpuCounter = new PerformanceCounter("Processor", "% Processor Time", "_Total");
                    // A CPU counter's first NextValue returns 0, so it is read once here; each
                    // later read covers the time since the previous call.
                    _cpuCounter.NextValue();
                }
                return string.Format("{0:0}%", _cpuCounter.NextValue());
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>Physical memory in use as "NN%"; empty when it cannot be read.</summary>
        public static string GetMemoryData()
        {
            try
            {
                var info = new Microsoft.VisualBasic.Devices.ComputerInfo();
                double total = info.TotalPhysicalMemory;
                // With 16 GB total and 4 GB available this gives "75%".
                return string.Format("{0:0}%", (total - info.AvailablePhysicalMemory) * 100.0 / total);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public static bool Is64BitOperatingSystem()
        {
            return Environment.Is64BitOperatingSystem;
        }
    }
}
