/*
 * Loads students from an Excel workbook, splits them into groups of four on a BackgroundWorker,
 * and saves the grouping to a new workbook. A START click runs Ucitaj to build the shared problem
 * field from sheet TEST, locks the inputs and starts the worker. bw_DoWork improves that field in
 * two phases, random swaps and then perturbation plus local search, and reports progress to the
 * labels. bw_RunWorkerCompleted unlocks the form and asks where to save. The timer animates the
 * progress bar while the worker runs.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using OfficeOpenXml;
using System.IO;

namespace LansaTia
{
    public partial class MainForm : Form
    {
        #region Inicijalizacija
        /// <summary>
        /// Position of the looping progress bar, stepping by 5 from 0 up to 100 and then back to 0.
        /// </summary>
        int percent;

        /// <summary>
        /// The labels start empty and the bar stays hidden until StartProgresBar shows it.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            labelProgres.Text = "";
            labelIteration.Text = "";
            progressBar.Visible = false;
        }
        #endregion

        #region Problem
        /// <summary>
        /// Built by Ucitaj, replaced by better copies inside bw_DoWork, and written out by
        /// bw_RunWorkerCompleted, so it must not be touched while the worker runs.
        /// </summary>
        Problem problem = null;
        #endregion

        #region Ucitavanje
        private void MainForm_Load(object sender, EventArgs e)
        {
            // The timer is enabled here, so it ticks every 500 ms even while the bar is hidden.
            // StartProgresBar resets percent and EndProgresBar stops it.
            timer = new Timer();
            timer.Interval = 500;
            timer.Enabled = true;
            timer.Tick += new EventHandler(t_Tick);
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            // Only fills the path box; the user may also type a path, so Ucitaj checks it again.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.CheckFileExists = true;
            dialog.CheckPathExists = true;
            dialog.DefaultExt = "xlsx";
            dialog.Filter = "Excel dokument | *.xlsx";
            dialog.Multiselect = false;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                textBoxPutanja.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Returns true only when the problem field holds every student from sheet TEST. On any
        /// failure it shows a message, or defers to UcitajStudenta, and returns false.
        /// </summary>
        private bool Ucitaj()
        {
            // Cleared first, so a failed load leaves no earlier problem behind.
            problem = null;
            if (string.IsNullOrEmpty(textBoxPutanja.Text.Trim()))
            {
                MessageBox.Show("You have to choose the file.");
                return false;
            }
            else if (!File.Exists(textBoxPutanja.Text))
            {
                MessageBox.Show("Chosen file does not exists.");
                return false;
            }
            else
            {
                ExcelPackage excel = null;
                try
                {
                    excel = new ExcelPackage(new FileInfo(textBoxPutanja.Text));
                }
                catch
                {
                    MessageBox.Show("Problem occurred during reading file. If the file is opened in another program, it have to be closed.");
                    return false;
                }
                // Disposed on every return below; the students keep copies of the cell texts.
                using (excel)
                if (excel.Workbook.Worksheets.Count == 0)
                {
                    MessageBox.Show("Excel file doesn't contain any sheet.");
                    return false;
                }
                else
                {
                    int N_students = 0;
                    try
                    {
                        // Cell (2,1) of sheet TEST holds the student count. Any failure to get or
                        // parse that text is reported as a missing count.
                        N_students = int.Parse(excel.Workbook.Worksheets["TEST"].Cells[2, 1].Text);
                    }
                    catch
                    {
                        MessageBox.Show("Number of students is not given.");
                        return false;
                    }
                    // The count is checked here because Problem.Initialize takes four students per
                    // group. A count of 0 passes this check; Initialize then throws on the empty
                    // list, and the completion handler shows that error.
                    if (N_students % 4 != 0)
                    {
                        MessageBox.Show("Number of students have to be divisible by 4.");
                        return false;
                    }
                    else
                    {
                        // MinMax is used, so the cost is the worst group's Result rather than the
                        // sum over groups.
                        problem = new Problem(ProblemType.MinMax);
                        for (int s = 0; s < N_students; s++)
                        {
                            Student student = new Student();
                            // Student rows start at row 4, so with 8 students rows 4 to 11 are
                            // read.
                            int row = s + 4;
                            if (!student.UcitajStudenta(excel.Workbook.Worksheets["TEST"], row))
                                return false;

                            problem.Studenti.Add(student);
                        }
                        // Drops references to IDs that were not loaded before any cost is
                        // calculated.
                        problem.RemoveAdditionalDependencies();
                        return true;
                    }
                }
            }
        }
        #endregion

        #region Racunanje raspodele
        BackgroundWorker bw = null;
        Timer timer = null;
        /// <summary>
        /// Nothing starts unless Ucitaj succeeds. A new worker is wired for each run, and the
        /// inputs stay disabled until bw_RunWorkerCompleted re-enables them.
        /// </summary>
        private void buttonPokreniRaspodelu_Click(object sender, EventArgs e)
        {
            if (!Ucitaj())
                return;

            SetAllInputsEnabled(false);
            bw = new System.ComponentModel.BackgroundWorker();
            bw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bw_DoWork);
            bw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bw_ProgressChanged);
            bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bw_RunWorkerCompleted);
            bw.WorkerReportsProgress = true;
            StartProgresBar();
            bw.RunWorkerAsync();
        }
        #endregion

        #region Dodatno
        private void SetAllInputsEnabled(bool enabled)
        {
            buttonBrowse.Enabled = enabled;
            buttonPokreniRaspodelu.Enabled = enabled;
            textBoxPutanja.Enabled = enabled;
            numericUpDownIterations.Enabled = enabled;
        }

        private void StartProgresBar()
        {
            progressBar.Visible = true;
            percent = 0;
            progressBar.Value = 0;
            timer.Start();
        }

        private void t_Tick(Object sender, EventArgs e)
        {
            percent += 5;
            // The values cycle 0, 5, ..., 100 and then 0 again, so one sweep takes 21 ticks, about
            // 10.5 s.
            if (percent > 100) percent = 0;

            progressBar.Value = percent;
        }

        private void EndProgresBar()
        {
            progressBar.Visible = false;
            timer.Stop();
        }

        /// <summary>
        /// Runs on the UI thread after the worker ends. If the worker failed, its error is shown and
        /// nothing is saved. If the save dialog is cancelled, the computed grouping is discarded.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            EndProgresBar();
            labelProgres.Text = "";
            labelIteration.Text = "";
            SetAllInputsEnabled(true);
            if (e.Error != null)
            {
                MessageBox.Show("Problem occurred during division: " + e.Error.Message);
                return;
            }

            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "MS Excel | *.xlsx";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                using (ExcelPackage excel = new ExcelPackage())
                {
                    excel.Workbook.Worksheets.Add("result");
                    problem.WriteResult(excel.Workbook.Worksheets["result"]);
                    try
                    {
                        // FileMode.Create replaces an existing file. A failure to open or write it
                        // only shows a message; the computed grouping is then lost.
                        using (FileStream fs = new FileStream(dialog.FileName, FileMode.Create))
                        {
                            excel.SaveAs(fs);
                        }
                    }
                    catch
                    {
                        MessageBox.Show("File could not be saved. Please check if file is open in another program.");
                    }
                }
            }
        }

        /// <summary>
        /// A report with a UserState carries the phase and best cost for labelProgres; one without
        /// updates labelIteration. ProgressPercentage counts non-improving rounds from 0, hence the +1.
        /// </summary>
        private void bw_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            if (e.UserState == null)
                labelIteration.Text = "Iterations without improvement: " + (e.ProgressPercentage + 1);
            else
                labelProgres.Text = e.UserState.ToString();
        }

        /// <summary>
        /// Runs off the UI thread. Phase one keeps random swap chains that lower the cost. Phase
        /// two perturbs a copy by k swaps, runs local search on it, and keeps the copy when it is
        /// better. Each phase ends after a run of rounds with no improvement.
        /// </summary>
        private void bw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // A fixed seed gives the same grouping for the same file and iteration count.
            var random = new Random(123456);
            problem.Initialize(random);

            int iter = (int)numericUpDownIterations.Value, i = 0;
            bw.ReportProgress(0, "RVNS " + problem.ResultValue.ToString("0.00"));
            // i counts consecutive failed attempts, so with 10 iterations this phase stops after
            // 10000 failures in a row. Any improvement sets i back to 0.
            while (i < 1000 * iter)
            {
                // Reports every 1000 failures, so labelIteration shows i/1000 + 1.
                if (i % 1000 == 0)
                    bw.ReportProgress(i / 1000);

                double pre = problem.ResultValue;

                int ga_1 = random.Next(problem.Grupe.Count);
                int sa_1 = random.Next(4);
                int gb_1 = random.Next(problem.Grupe.Count);
                int sb_1 = random.Next(4);
                // Both random slots may land in one group, or even the same slot, which leaves the
                // arrangement unchanged.
                problem.Swap(ga_1, sa_1, gb_1, sb_1);
                // A step counts only when it beats the cost before the chain by more than
                // Tolerancy (0.001). Earlier swaps in the chain are kept along with it.
                if (problem.ResultValue + problem.Tolerancy < pre)
                {
                    i = 0;
                    bw.ReportProgress(0, "RVNS " + problem.ResultValue.ToString("0.00"));
                }
                else
                {

                    int  ga_2 = random.Next(problem.Grupe.Count);
                    int sa_2 = random.Next(4);
                    int gb_2 = random.Next(problem.Grupe.Count);
                    int sb_2 = random.Next(4);
                    problem.Swap(ga_2, sa_2, gb_2, sb_2);
                    if (problem.ResultValue + problem.Tolerancy < pre)
                    {
                        i = 0;
                        bw.ReportProgress(0, "RVNS " + problem.ResultValue.ToString("0.00"));
                    }
                    else
                    {
                        int ga_3 = random.Next(problem.Grupe.Count);
                        int sa_3 = random.Next(4);
                        int gb_3 = random.Next(problem.Grupe.Count);
                        int sb_3 = random.Next(4);
                        problem.Swap(ga_3, sa_3, gb_3, sb_3);
                        if (problem.ResultValue + problem.Tolerancy < pre)
                        {
                            i = 0;
                            bw.ReportProgress(0, "RVNS " + problem.ResultValue.ToString("0.00"));
                        }
                        else
                        {
                            // Each Swap is its own inverse. Undoing them in reverse order restores
                            // the arrangement even when the three swaps share slots.
                            problem.Swap(ga_3, sa_3, gb_3, sb_3);
                            problem.Swap(ga_2,sa_2,gb_2,sb_2);
                            problem.Swap(ga_1, sa_1, gb_1, sb_1);
                            i++;
                        }
                    }
                }
            }

            i = 0;
            int k = 1;
            // Largest perturbation size. For example, 40 students give 13 and 120 give 20.
            int Ks = Math.Min(problem.Studenti.Count / 3, 20);
            bw.ReportProgress(0, "VNS " + problem.ResultValue.ToString("0.00"));

            while (i < iter)
            {
                bw.ReportProgress(i);
                // The copy is perturbed so that a worse result can simply be discarded.
                Problem PN = problem.CreateCopy();
                for (int s = 0; s < k; s++)
                {
                    int ga_1 = random.Next(problem.Grupe.Count);
                    int sa_1 = random.Next(4);
                    int gb_1 = random.Next(problem.Grupe.Count);
                    int sb_1 = random.Next(4);
                    PN.Swap(ga_1, sa_1, gb_1, sb_1);
                }
                // Local search runs on the perturbed copy, which is compared with problem only
                // after it reaches a local optimum.
                PN.ApplyLocalSearch();
                if (PN.ResultValue + problem.Tolerancy < problem.ResultValue)
                {
                    i = 0;
                    k = 1;
                    problem = PN;
                    bw.ReportProgress(0, "VNS " + problem.ResultValue.ToString("0.00"));
                }
                else
                {
                    i++;
                    // Failure widens the perturbation, wrapping from Ks back to 1; success resets
                    // it to 1.
                    k++;

                    if (k > Ks)
                        k = 1;
                }
                // Recomputes the cost from scratch and throws if the incrementally kept value has
                // drifted. That exception ends the worker, and bw_RunWorkerCompleted reports it.
                problem.TestResult();
            }

            e.Result = problem.ResultValue.ToString("0.00");
        }
        #endregion

    }
}
