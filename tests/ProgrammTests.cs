/*
 * Runs the built program through dotnet as a separate process and checks what it writes to
 * standard output. Each test writes a temporary input file, passes its path to Starte and deletes
 * the file after the run.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Xunit;

namespace FlächRech.Tests
{
    public class ProgrammTests
    {
        // Startet das gebaute Programm wie ein Benutzer; die geschlossene Eingabe beendet Console.Read().
        private static string Starte(params string[] argumente)
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "FlächRech.dll"));
            foreach (string argument in argumente) start.ArgumentList.Add(argument);

            using (Process prozess = Process.Start(start))
            {
                prozess.StandardInput.Close();
                // Reading to the end before WaitForExit keeps the child process from blocking on a
                // full output pipe.
                string ausgabe = prozess.StandardOutput.ReadToEnd();
                prozess.WaitForExit();
                return ausgabe;
            }
        }

        [Fact]
        public void QuadratGegenDenUhrzeigersinnGibtPositiveFläche()
        {
            string datei = Path.GetTempFileName();
            File.WriteAllText(datei, "11.00, 48.00\n11.01, 48.00\n11.01, 48.01\n11.00, 48.01\n");

            string ausgabe = Starte(datei).Trim();
            File.Delete(datei);

            Assert.StartsWith("Fläche = ", ausgabe);
            Assert.EndsWith("m²", ausgabe);
            // "Fläche = " has 9 characters and "m²" has 2, so the substring keeps only the number
            // between them, read with the current culture's separators.
            double fläche = double.Parse(ausgabe.Substring(9, ausgabe.Length - 11), CultureInfo.CurrentCulture);
            // Accepts one square metre either way around 829682.26.
            Assert.InRange(fläche, 829681.26, 829683.26);
        }

        [Fact]
        public void FehlendesArgumentFehlendeDateiUndLeerzeileGebenKeineFläche()
        {
            Assert.Equal("", Starte());
            Assert.Equal("", Starte(Path.Combine(Path.GetTempPath(), "gibt-es-nicht.txt")));

            string datei = Path.GetTempFileName();
            // A blank line among the points must also suppress all output, just like a missing
            // argument or file.
            File.WriteAllText(datei, "11.00, 48.00\n11.01, 48.00\n11.01, 48.01\n\n");
            string ausgabe = Starte(datei);
            File.Delete(datei);
            Assert.Equal("", ausgabe);
        }
    }
}
