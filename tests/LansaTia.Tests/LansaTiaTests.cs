/*
 * Tests the student grouping program: the main window and its progress display, reading student
 * rows from an EPPlus worksheet, pruning ID references, the shake-and-search improvement loop,
 * writing results, and the group and problem costs. Helpers write rows in the seven-column input
 * layout and read each one back through Student. NewProblem loads the students and then calls
 * RemoveAdditionalDependencies. Tests then call Initialize with a seeded Random, so a given seed
 * always yields the same groups.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using OfficeOpenXml;
using Xunit;

namespace LansaTia.Tests
{
    public class LansaTiaTests
    {
        /// <summary>
        /// Each call makes its own package, so sheets from different tests never share cells.
        /// </summary>
        static ExcelWorksheet NewSheet(string name)
        {
            return new ExcelPackage().Workbook.Worksheets.Add(name);
        }

        /// <summary>
        /// Writes one student row in the input layout and reads it back as the form does.
        /// </summary>
        static Student Load(ExcelWorksheet sheet, int row, int id, int pretest, int social, string avoid2, string avoid1, string wish)
        {
            // Column order is ID, name, pretest mark, social trait, then the second avoid list,
            // the first avoid list and the wish list, each as a comma-separated ID string or null.
            object[] cells = { id, "Student " + id, pretest, social, avoid2, avoid1, wish };
            for (int col = 1; col <= 7; col++)
                sheet.Cells[row, col].Value = cells[col - 1];
            Student student = new Student();
            // The assertion makes a rejected row fail inside the helper itself.
            Assert.True(student.UcitajStudenta(sheet, row));
            return student;
        }

        /// <summary>
        /// Loads n students from rows 4 on, with spread marks and wishes, as the form's Ucitaj does.
        /// </summary>
        static Problem NewProblem(int n, ProblemType type)
        {
            ExcelWorksheet sheet = NewSheet("TEST");
            Problem problem = new Problem(type);
            // For n = 8 and s = 0 the row is ID 1, pretest 1, social 1, avoid lists "3" and "4",
            // wishes "2,6". Marks cycle through 1..5, and every referenced ID lies in 1..n, so
            // pruning keeps all of them.
            for (int s = 0; s < n; s++)
                problem.Studenti.Add(Load(sheet, s + 4, s + 1, s % 5 + 1, s * 3 % 5 + 1,
                    ((s + 2) % n + 1).ToString(), ((s + 3) % n + 1).ToString(), (s + 1) % n + 1 + "," + ((s + 5) % n + 1)));
            problem.RemoveAdditionalDependencies();
            return problem;
        }

        [Fact]
        public void Start_BuildsTheWindowWithItsPicture()
        {
            using (MainForm form = new MainForm())
            {
                // The form must have its picture after construction alone, because the test never
                // shows it.
                Assert.NotNull(((PictureBox)form.Controls["pictureBox1"]).Image);
                Assert.Equal("START", form.Controls["buttonPokreniRaspodelu"].Text);
                Assert.Equal("", form.Controls["labelProgres"].Text);
            }
        }

        [Fact]
        public void Progress_ShowsPhaseAndCostAndIterations()
        {
            using (MainForm form = new MainForm())
            {
                MethodInfo handler = typeof(MainForm).GetMethod("bw_ProgressChanged", BindingFlags.NonPublic | BindingFlags.Instance);
                handler.Invoke(form, new object[] { null, new ProgressChangedEventArgs(0, "VNS 12.00") });
                // This second report has a null state and progress 2, and the label keeps the
                // earlier text, so a null state leaves it unchanged.
                handler.Invoke(form, new object[] { null, new ProgressChangedEventArgs(2, null) });
                Assert.Equal("VNS 12.00", form.Controls["labelProgres"].Text);
                // Progress 2 is shown as 3 iterations.
                Assert.Equal("Iterations without improvement: 3", form.Controls["labelIteration"].Text);
            }
        }

        [Fact]
        public void Load_ReadsSevenColumnsAndDropsUnknownIds()
        {
            ExcelWorksheet sheet = NewSheet("TEST");
            Problem problem = new Problem(ProblemType.MinMax);
            // On load the empty entry in "2,,8" is skipped, but the unknown IDs 9 and 8 are kept
            // until pruning.
            problem.Studenti.Add(Load(sheet, 4, 1, 3, 2, "2", "9,8", "2,,8"));
            problem.Studenti.Add(Load(sheet, 5, 2, 5, 4, null, "1", null));
            Student first = problem.Studenti[0];
            Assert.Equal(new object[] { 1, "Student 1", 3.0, 2.0 }, new object[] { first.ID, first.Ime, first.PretestOcena, first.SocijalnaOsobina });
            Assert.Equal(new[] { 9, 8 }, first.IzbegavaStudente1);
            Assert.Equal(new[] { 2, 8 }, first.ZeliDaRadiStudenti);
            Assert.Empty(problem.Studenti[1].IzbegavaStudente2);

            // Pruning keeps only IDs of loaded students, so student 2's avoid list "1" survives
            // because student 1 exists.
            problem.RemoveAdditionalDependencies();
            Assert.Equal(new[] { 2 }, first.IzbegavaStudente2);
            Assert.Empty(first.IzbegavaStudente1);
            Assert.Equal(new[] { 2 }, first.ZeliDaRadiStudenti);
            Assert.Equal(new[] { 1 }, problem.Studenti[1].IzbegavaStudente1);
        }

        [Fact]
        public void Divide_KeepsEveryStudentOnceAndTheCostCurrent()
        {
            // 40 students form 10 groups of 4, which matches the group index 0..9 and position
            // 0..3 passed to Swap below.
            Problem problem = NewProblem(40, ProblemType.MinMax);
            problem.Initialize(new Random(2));
            double start = problem.ResultValue;
            Random random = new Random(2);
            // The worker's VNS trials: shake a copy, search it locally, keep it if it is better.
            for (int trial = 0; trial < 5; trial++)
            {
                Problem copy = problem.CreateCopy();
                copy.Swap(random.Next(10), random.Next(4), random.Next(10), random.Next(4));
                copy.ApplyLocalSearch();
                // The search stops only where no swap helps, so a second one finds nothing.
                double found = copy.ResultValue;
                copy.ApplyLocalSearch();
                Assert.Equal(found, copy.ResultValue);
                // The copy replaces the current problem only when it is cheaper by more than
                // Tolerancy, so equal or barely better results are dropped.
                if (copy.ResultValue + problem.Tolerancy < problem.ResultValue)
                    problem = copy;
                problem.TestResult();
            }
            Assert.True(problem.ResultValue <= start);
            Assert.All(problem.Grupe, g => Assert.Equal(4, g.Students.Count));
            // Sorting the IDs shows that the swaps neither lost nor duplicated any student.
            Assert.Equal(Enumerable.Range(1, 40), problem.Grupe.SelectMany(g => g.Students).Select(s => s.ID).OrderBy(id => id));
        }

        [Fact]
        public void Save_WritesHeaderThenEachGroupWithScoresAndTotal()
        {
            Problem problem = NewProblem(8, ProblemType.MinMax);
            problem.Initialize(new Random(1));
            ExcelWorksheet sheet = NewSheet("result");
            problem.WriteResult(sheet);

            Assert.Equal("ID", sheet.Cells[1, 1].Text);
            Assert.Equal("List of students preferred to work with", sheet.Cells[1, 7].Text);
            Assert.Equal("", sheet.Cells[2, 1].Text);
            for (int g = 0; g < 2; g++)
            {
                // Each group block takes 7 rows from row 3: four students, relations, total, then
                // a blank row, so group 1 starts at row 10.
                int top = 3 + 7 * g;
                Grupa grupa = problem.Grupe[g];
                for (int s = 0; s < 4; s++)
                    Assert.Equal(grupa.Students[s].ID.ToString(), sheet.Cells[top + s, 1].Text);
                Assert.Equal("Interpersonal relations", sheet.Cells[top + 4, 1].Text);
                Assert.Equal("Total", sheet.Cells[top + 5, 1].Text);
                // The total is compared to 6 decimal places.
                Assert.Equal(grupa.Result, (double)sheet.Cells[top + 5, 2].Value, 6);
                Assert.Equal("", sheet.Cells[top + 6, 1].Text);
            }
        }

        [Fact]
        public void GroupCost_WeighsWishesMarksAndSocialSpread()
        {
            ExcelWorksheet sheet = NewSheet("TEST");
            Grupa grupa = new Grupa(
                Load(sheet, 4, 1, 2, 1, "2", "3", "4"),
                Load(sheet, 5, 2, 3, 1, null, null, "1"),
                Load(sheet, 6, 3, 4, 2, null, "1,2", null),
                Load(sheet, 7, 4, 5, 4, null, null, null), 5);
            // Starting at row 1 puts the four students in rows 1 to 4 and the relations row, read
            // below, in row 5.
            int row = 1;
            grupa.WriteResult(sheet, ref row);

            // Wishes: 10000 + 1000 + 10 from student 1, 10 from 2, 2 * 1000 from 3.
            Assert.Equal(13020.0, sheet.Cells[5, 2].Value);
            // Marks 2..5 of at most 5: 10 * (0.5 + 0.5 - 5 + 2 + 5).
            Assert.Equal(30.0, sheet.Cells[5, 4].Value);
            // Social 1, 1, 2, 4: the six pairwise gaps add up to 10.
            Assert.Equal(10.0, sheet.Cells[5, 6].Value);
            // 13060 is 13020 + 30 + 10, and the second call checks that recomputing does not add
            // to an earlier result.
            Assert.Equal(13060.0, grupa.CalculateResultValue());
            Assert.Equal(13060.0, grupa.CalculateResultValue());
        }

        [Theory]
        [InlineData(ProblemType.MinSum)]
        [InlineData(ProblemType.MinMax)]
        public void Cost_FollowsTheProblemTypeThroughSwaps(ProblemType type)
        {
            Problem problem = NewProblem(8, type);
            problem.Initialize(new Random(3));
            double a = problem.Grupe[0].Result, b = problem.Grupe[1].Result;
            // MinSum adds the group results and MinMax takes the largest.
            Assert.Equal(type == ProblemType.MinSum ? a + b : Math.Max(a, b), problem.ResultValue, 6);

            // This swap moves students between groups 0 and 1, and the next swaps positions 0 and
            // 3 inside group 1.
            problem.Swap(0, 1, 1, 2);
            problem.Swap(1, 0, 1, 3);
            double kept = problem.ResultValue;
            // CalculateCost recomputes from scratch, so equality shows that Swap kept ResultValue
            // current.
            problem.CalculateCost();
            Assert.Equal(problem.ResultValue, kept, 6);
        }
    }
}
