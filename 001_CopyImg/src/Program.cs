/*
 * Copies two GIFs and five BMPs from the current working directory to fixed places: the GIFs into
 * VELVEFEN\Img under the roaming application data folder and the BMPs into C:\VELVEFEN. All paths
 * are built first, then the copies run in sequence and overwrite existing files.
 */
using System;
using System.IO;

namespace CopyImg
{
    class Program
    {
        static void Main(string[] args)
        {
            // File.Copy creates no folders, so the VELVEFEN\Img folder under the roaming
            // application data folder must already exist.
            var IOT = string.Format("{0}\\VELVEFEN\\Img\\{1}",
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "IOT.gif");
            var IOT_Logo = string.Format("{0}\\VELVEFEN\\Img\\{1}",
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "iot_logo_s.gif");
            // These destinations sit at a fixed drive root, so C:\VELVEFEN must also exist.
            var picPath1 = "C:\\VELVEFEN\\sicp1.bmp";
            var picPath2 = "C:\\VELVEFEN\\sicp2.bmp";
            var picPath3 = "C:\\VELVEFEN\\sicp3.bmp";
            var picPath4 = "C:\\VELVEFEN\\sicp4.bmp";
            var picPath5 = "C:\\VELVEFEN\\sicp5.bmp";
            // Sources resolve against the process's current working directory, which depends on
            // where the program is launched from, not where the executable lives.
            string filename = string.Format("{0}\\{1}",
                Directory.GetCurrentDirectory(),
                "IOT.gif");

            string filename1 = string.Format("{0}\\{1}",
                Directory.GetCurrentDirectory(),
                "iot_logo_s.gif");

            string filename2 = string.Format("{0}\\{1}",
               Directory.GetCurrentDirectory(),
               "sicp1.bmp");
            string filename3 = string.Format("{0}\\{1}",
               Directory.GetCurrentDirectory(),
               "sicp2.bmp");
            string filename4 = string.Format("{0}\\{1}",
               Directory.GetCurrentDirectory(),
               "sicp3.bmp");
            string filename5 = string.Format("{0}\\{1}",
               Directory.GetCurrentDirectory(),
               "sicp4.bmp");
            string filename6 = string.Format("{0}\\{1}",
               Directory.GetCurrentDirectory(),
               "sicp5.bmp");

            // There is no exception handling, so a missing source or destination folder ends the
            // program at that copy, keeping earlier copies and skipping later ones.
            File.Copy(filename, IOT, true);
            File.Copy(filename1, IOT_Logo, true);
            File.Copy(filename2, picPath1, true);
            File.Copy(filename3, picPath2, true);
            File.Copy(filename4, picPath3, true);
            File.Copy(filename5, picPath4, true);
            File.Copy(filename6, picPath5, true);
        }
    }
}
