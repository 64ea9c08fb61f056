/*
 * Holds the students, their division into groups of four, and the cost of that division for the
 * search in MainForm. Initialize makes a random division and computes the cost. Swap exchanges two
 * group slots and updates ResultValue incrementally, and local search and the worker build on it.
 * CreateCopy gives independent groups for trial moves. The cost is the sum or the maximum of the
 * Grupa results, depending on Type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OfficeOpenXml;

namespace LansaTia
{
    public class Problem
    {

        #region Properties
        ProblemType type;
        public ProblemType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// ResultValue stays 0 until Initialize or CalculateCost runs.
        /// </summary>
        public Problem(ProblemType type)
        {
            Studenti = new List<Student>();
            Grupe = new List<Grupa>();
            ResultValue = 0;
            MaxPretest = 0;
            this.Type = type;
        }

        List<Student> studenti;
        public List<Student> Studenti
        {
            get { return studenti; }
            set { studenti = value; }
        }

        List<Grupa> grupe;
        public List<Grupa> Grupe
        {
            get { return grupe; }
            set { grupe = value; }
        }

        double resultValue;
        public double ResultValue
        {
            get { return resultValue; }
            set { resultValue = value; }
        }

        double maxPretest;
        public double MaxPretest
        {
            get { return maxPretest; }
            set { maxPretest = value; }
        }
        #endregion

        /// <summary>
        /// Checks that ResultValue, kept incrementally by Swap, matches a full recalculation within
        /// Tolerancy. If it does not, a plain Exception is thrown. On success ResultValue holds the
        /// recalculated value.
        /// </summary>
        public void TestResult()
        {
            double old = ResultValue;
            CalculateCost();
            if (Math.Abs(ResultValue - old) > this.Tolerancy)
                throw new Exception();
        }
        #region Initialization

        /// <summary>
        /// Draws four random students at a time from a working copy of Studenti. The count must be
        /// a multiple of four: otherwise Next(0, 0) returns 0 and list[0] on the empty list throws.
        /// MaxPretest is computed first because every Grupa receives it.
        /// </summary>
        public void Initialize(Random r)
        {
            MaxPretest = this.Studenti.Max(t => t.PretestOcena);
            Grupe.Clear();
            List<Student> list = Studenti.ToList();
            while (list.Count > 0)
            {
                int b = r.Next(0, list.Count);
                Student s1 = list[b];
                list.RemoveAt(b);
                b = r.Next(0, list.Count);
                Student s2 = list[b];
                list.RemoveAt(b);
                b = r.Next(0, list.Count);
                Student s3 = list[b];
                list.RemoveAt(b);
                b = r.Next(0, list.Count);
                Student s4 = list[b];
                list.RemoveAt(b);
                Grupa grupa = new Grupa(s1,s2,s3,s4, MaxPretest);
                Grupe.Add(grupa);
            }
            this.CalculateCost();
        }

        #endregion

        #region Cost Calculations
        /// <summary>
        /// MinSum adds the value returned by each group. MinMax recalculates every group and takes
        /// the largest Result. Any other type leaves ResultValue unchanged.
        /// </summary>
        internal void CalculateCost()
        {
            if (this.Type == ProblemType.MinSum)
            {
                this.ResultValue = 0;
                for (int g = 0; g < Grupe.Count; g++)
                    this.ResultValue += this.Grupe[g].CalculateResultValue();
            }
            else if (this.Type == ProblemType.MinMax)
            { 
                for (int g = 0; g < Grupe.Count; g++)
                    this.Grupe[g].CalculateResultValue();
                this.ResultValue = this.Grupe.Max(t => t.Result);
            }
        }
        #endregion

        #region Swap Analysis
        /// <summary>
        /// In MinSum the two groups' old values are subtracted, the students exchanged, and the new
        /// values added. When g1 equals g2 the group is subtracted twice and added twice, so the
        /// total stays consistent. MinMax needs every group's Result to be current, because it
        /// takes the maximum over all groups.
        /// </summary>
        internal void Swap(int g1, int s1, int g2, int s2)
        {
            if (this.Type == ProblemType.MinSum)
            {
                ResultValue -= Grupe[g1].CalculateResultValue() + Grupe[g2].CalculateResultValue();
                Student s = Grupe[g1].Students[s1];
                Grupe[g1].Students[s1] = Grupe[g2].Students[s2];
                Grupe[g2].Students[s2] = s;
                ResultValue += Grupe[g1].CalculateResultValue() + Grupe[g2].CalculateResultValue();
            }
            else if (this.Type == ProblemType.MinMax)
            {
                Student s = Grupe[g1].Students[s1];
                Grupe[g1].Students[s1] = Grupe[g2].Students[s2];
                Grupe[g2].Students[s2] = s;
                Grupe[g1].CalculateResultValue();
                Grupe[g2].CalculateResultValue();
                ResultValue = Grupe.Max(t => t.Result);
            }
        }

        /// <summary>
        /// The margin a new cost must beat to count as an improvement, and the largest drift
        /// TestResult accepts.
        /// </summary>
        public double Tolerancy
        {
            get
            {
                return 0.001;
            }
        }
        #endregion

        #region Local Search
        /// <summary>
        /// Builds new Grupa objects so swaps on the copy leave this problem's groups alone. Student
        /// objects are shared, and ResultValue is copied rather than recalculated. Each new group's
        /// Result is calculated, since MinMax swaps take the maximum over every group's Result.
        /// </summary>
        internal Problem CreateCopy()
        {
            Problem copy = new Problem(this.Type)
                        {
                            Grupe = Grupe.Select(t => new Grupa(t.S1, t.S2, t.S3, t.S4, MaxPretest)).ToList(),
                            ResultValue = ResultValue,
                            Studenti = this.Studenti.ToList(),
                            MaxPretest = MaxPretest
                        };
            copy.Grupe.ForEach(t => t.CalculateResultValue());
            return copy;
        }

        /// <summary>
        /// Best-improvement descent. Each pass tries every ordered pair of slots, undoing each
        /// trial at once, and records the swap with the lowest cost that beats the current best by
        /// more than Tolerancy. That swap is then applied, and passes repeat until none improves.
        /// With 10 groups, a pass makes 1600 trial swaps.
        /// </summary>
        internal void ApplyLocalSearch()
        {
            bool test = true;
            while (test)
            {
                test = false;
                int s1 = -1, s2 = -1, g1 = -1, g2 = -1;
                double best = this.ResultValue;
                for (int gr1 = 0; gr1 < Grupe.Count; gr1++)
                {
                    for (int s_1 = 0; s_1 < 4; s_1++)
                    {
                        for (int gr2 = 0; gr2 < Grupe.Count; gr2++)
                        {
                            for (int s_2 = 0; s_2 < 4; s_2++)
                            {
                                Swap(gr1, s_1, gr2, s_2);
                                if (ResultValue + Tolerancy < best)
                                {
                                    best = ResultValue;
                                    g1 = gr1;
                                    g2 = gr2;
                                    s1 = s_1;
                                    s2 = s_2;
                                    test = true;
                                }
                                Swap(gr1, s_1, gr2, s_2);
                            }
                        }
                    }
                }
                if (test)
                    Swap(g1,s1,g2,s2);
            }
        }
        #endregion

        #region Result
        internal void WriteResult(OfficeOpenXml.ExcelWorksheet ew)
        {
            int row = 1;
            ew.Cells[row, 1].Value = "ID";
            ew.Cells[row, 2].Value = "Student Identifier";
            ew.Cells[row, 3].Value = "Number of scores in the pre-test";
            ew.Cells[row, 4].Value = "Prosocial behaviour/openness skill";
            ew.Cells[row, 5].Value = "List of students to be absolutely avoided";
            ew.Cells[row, 6].Value = "List of students who are not the best choice to work with ";
            ew.Cells[row, 7].Value = "List of students preferred to work with";
            // Row 1 holds the headers and row 2 stays blank. Grupa.WriteResult advances row
            // through ref, and one more row is skipped after each group.
            row += 2;
            for (int i = 0; i < Grupe.Count; i++)
            {
                this.Grupe[i].WriteResult(ew, ref row);
                row++;
            }
        }
        #endregion

        #region Dependencies Preprocessing
        /// <summary>
        /// Removes from each student's three ID lists any ID that matches no loaded student. After
        /// RemoveAt, i-- makes the loop check the element that shifted into index i.
        /// </summary>
        internal void RemoveAdditionalDependencies()
        {
            foreach (var student in this.Studenti)
            {
                for (int i = 0; i < student.IzbegavaStudente1.Count; i++)
                {
                    if(!Studenti.Any(t=>t.ID==student.IzbegavaStudente1[i]))
                    {
                        student.IzbegavaStudente1.RemoveAt(i);
                        i--;
                    }
                }
                for (int i = 0; i < student.IzbegavaStudente2.Count; i++)
                {
                    if (!Studenti.Any(t => t.ID == student.IzbegavaStudente2[i]))
                    {
                        student.IzbegavaStudente2.RemoveAt(i);
                        i--;
                    }
                }
                for (int i = 0; i < student.ZeliDaRadiStudenti.Count; i++)
                {
                    if (!Studenti.Any(t => t.ID == student.ZeliDaRadiStudenti[i]))
                    {
                        student.ZeliDaRadiStudenti.RemoveAt(i);
                        i--;
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// MinSum minimises the total of group values; MinMax minimises the largest group Result.
    /// </summary>
    public enum ProblemType
    {
        MinSum, 
        MinMax
    }
}
