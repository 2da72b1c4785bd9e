/*
 * Reads a file of comma-separated degree pairs, scales them to meters on a flat plane around their
 * mean point, closes the ring and prints the enclosed area from the trapezoid sum. Einleser must
 * fill koordinaten before Main sums it, and the repeated first point supplies the last edge.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

namespace FlächRech
{
    class Program
    {
        //Liste in der alle Koordinaten gespeichert werden
        static List<double[]> koordinaten = new List<double[]>();

        //US-Amerikanisches Zahlenformat (Punkt als Dezimaltrennzeichen)
        static NumberFormatInfo nFEn = new CultureInfo("en-US", false).NumberFormat;

        static void Main(string[] args)
        {
            // Any argument count other than one ends silently with no output.
            if(args.Length == 1) Einleser(args[0]);else return;

            double fläche;

            fläche = 0;

            // Stopping at Count - 1 works because the ring is closed; e.g. the unit square closed
            // back to (0,0) gives terms 0, -2, 0, 0, so the area is |-2|/2 = 1.
            for (int i = 0; i < koordinaten.Count - 1; i++)
            {
                // Gaußsche Trapezformel; das Vorzeichen hängt von der Reihenfolge der Punkte ab,
                // daher wird unten der Betrag genommen.
                fläche += (koordinaten[i][1] - koordinaten[i + 1][1]) * (koordinaten[i][0] + koordinaten[i + 1][0]);
            }
            fläche = Math.Abs(fläche) / 2;

            Console.WriteLine("Fläche = {0}m²", fläche);
            Console.Read();
        }

        private static void Einleser(string datei)
        {
            // Ein Lese- oder Formatfehler beendet das Programm mit einer Meldung statt einer Fläche.
            try
            {

                double[] mittelwert = new double[2];

                using (StreamReader sR = new StreamReader(datei))
                {

                    while (sR.Peek() != -1)
                    {
                        // A line without a comma throws on teile[1] and ends in the catch block.
                        string[] teile = sR.ReadLine().Split(',');

                        double[] umrechnung = new double[2];

                        umrechnung[0] = double.Parse(teile[0].Trim(), nFEn) * Math.PI / 180;
                        umrechnung[1] = double.Parse(teile[1].Trim(), nFEn) * Math.PI / 180;


                        mittelwert[0] += umrechnung[0];
                        mittelwert[1] += umrechnung[1];


                        koordinaten.Add(umrechnung);
                    }
                }

                // An empty file makes these NaN, and koordinaten[0] below then throws, so the
                // program exits with an error.
                mittelwert[0] /= koordinaten.Count;
                mittelwert[1] /= koordinaten.Count;

                double sinBreite = Math.Sin(mittelwert[1]);
                double nenner = 1 - 0.006694379991760013 * sinBreite * sinBreite;
                // Index 0 is scaled with the cosine of the mean of index 1, so index 0 acts as
                // longitude and index 1 as latitude; both radii use the mean latitude, so one
                // scale serves every point.
                double breitenkreisRadius = 6378137 / Math.Sqrt(nenner) * Math.Cos(mittelwert[1]);
                double meridianRadius = 6335439.327282496 / Math.Pow(nenner, 1.5);

                for (int i = 0; i < koordinaten.Count; i++)
                {

                    koordinaten[i][0] = (koordinaten[i][0] - mittelwert[0]) * breitenkreisRadius;
                    koordinaten[i][1] = (koordinaten[i][1] - mittelwert[1]) * meridianRadius;
                }

                // Adds the same array, not a copy, so the summing loop's last step returns to the
                // start.
                koordinaten.Add(koordinaten[0]);

            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Fehler beim Einlesen von {0}: {1}", datei, e.Message);
                Console.Read();
                Environment.Exit(1);
            }
    }
    }
}
