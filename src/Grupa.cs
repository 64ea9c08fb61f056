/*
 * Scores a group of four students as the sum of three terms: directed preference weights between
 * members, spread of pretest scores, and pairwise differences in a social trait.
 * CalculateResultValue stores the total in the field behind Result, while WriteResult recomputes
 * the terms and writes them with a total to a worksheet. The S1–S4 accessors index the list
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LansaTia
{
    public class Grupa
    {
        private List<Student> students;
        /// <summary>
        /// Replacing the list through this setter leaves S1–S4 reading indexes 0–3, so a list
        /// shorter than four makes them throw.
        /// </summary>
        public List<Student> Students { get => students; set => students = value; }
        public Student S1 {
            get
            {
                return students[0];
            }
        }
        public Student S2
        {
            get
            {
                return students[1];
            }
        }
        public Student S3
        {
            get
            {
                return students[2];
            }
        }
        public Student S4
        {
            get
            {
                return students[3];
            }
        }

        double maxPretest = 0;
        public Grupa(Student s1,Student s2,Student s3,Student s4,double maxPretest)
        {
            students = new List<Student>() {s1,s2,s3,s4 };
            this.maxPretest = maxPretest;
        }

        double result = 0;
        public double Result
        {
            get
            {
                return result;
            }
        }
        public double CalculateResultValue()
        {
            // Reset is needed because result is a field; otherwise repeated calls would
            // accumulate.
            result = 0;
            result += RacunajZelje();
            result += RacunajPretest();
            result += RacunajSocijalnoPonasanje();

            return result;
        }

        private double RacunajSocijalnoPonasanje()
        {
            // Sums absolute differences over all six unordered pairs, e.g. traits 1,2,4,7 give
            // 1+3+6+2+5+3 = 20.
            return Math.Abs(S1.SocijalnaOsobina - S2.SocijalnaOsobina) +
                Math.Abs(S1.SocijalnaOsobina - S3.SocijalnaOsobina) +
                Math.Abs(S1.SocijalnaOsobina - S4.SocijalnaOsobina) +

                Math.Abs(S2.SocijalnaOsobina - S3.SocijalnaOsobina) +
                Math.Abs(S2.SocijalnaOsobina - S4.SocijalnaOsobina) +

                Math.Abs(S3.SocijalnaOsobina - S4.SocijalnaOsobina);
        }

        private double RacunajPretest()
        {
            List<double> pretestOcene = new List<double>() {S1.PretestOcena,S2.PretestOcena,S3.PretestOcena,S4.PretestOcena};
            // After sorting, index 0 is the minimum, 3 the maximum, and 1 and 2 the middle scores.
            pretestOcene.Sort();
            double max = pretestOcene[3];
            double min = pretestOcene[0];
            double avg = (max + min) / 2;

            // Scores 2,3,4,6 with maxPretest 5: avg 4, middles give 1+0, then 1-6+2+5 = 2, times
            // 10 = 20.
            return 10 * (Math.Abs(avg - pretestOcene[1]) + Math.Abs(avg - pretestOcene[2]) - max + min + maxPretest);
        }

        private double RacunajZelje()
        {
            double value = 0;

            // Each student is paired with the other three, so all twelve ordered pairs count;
            // preferences are directional.
            value += VoliNeVoli(S1, S2, S3, S4);
            value += VoliNeVoli(S2, S1, S3, S4);
            value += VoliNeVoli(S3, S1, S2, S4);
            value += VoliNeVoli(S4, S1, S2, S3);

            return value;
        }

        private double VoliNeVoli(Student student1, Student student2, Student student3, Student student4)
        {  
            return VoliNeVoli(student1, student2) + VoliNeVoli(student1, student3) + VoliNeVoli(student1, student4);
        }

        private double VoliNeVoli(Student student1, Student student2)
        {
            int vrednost = 0;
            // The checks are independent, so an ID in several lists adds each weight, e.g.
            // 10000+10 = 10010.
            if (student1.IzbegavaStudente2.Contains(student2.ID))
                vrednost += 10000;
            if (student1.IzbegavaStudente1.Contains(student2.ID))
                vrednost += 1000;
            if (student1.ZeliDaRadiStudenti.Contains(student2.ID))
                vrednost += 10;

            return vrednost;
        }

        /// <summary>
        /// Row is passed by ref so the caller continues below this group: after the students' rows
        /// come one row of terms and one total row.
        /// </summary>
        internal void WriteResult(OfficeOpenXml.ExcelWorksheet ew, ref int row)
        {
            for(int i=0;i<students.Count;i++)
                students[i].WriteResult(ew,ref row);

            double zelje = RacunajZelje();
            double pretest = RacunajPretest();
            double socijalnoP = RacunajSocijalnoPonasanje();

            ew.Cells[row, 1].Value = "Interpersonal relations";
            ew.Cells[row, 2].Value = zelje;

            ew.Cells[row, 3].Value = "Heterogeneity ";
            ew.Cells[row, 4].Value = pretest;

            ew.Cells[row, 5].Value = "Prosocial behaviour/openness skill";
            ew.Cells[row, 6].Value = socijalnoP;

            row++;

            ew.Cells[row, 1].Value = "Total";
            ew.Cells[row, 2].Value = (zelje + pretest + socijalnoP);

            row++;
        }
    }
}
