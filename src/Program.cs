using System;
using System.Windows.Forms;

namespace PlanetFinder
{
    static class Program
    {
        /// <summary> 
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // Blocks until Form1 closes, which ends the application.
            Application.Run(new Form1());
        }
    }
}
