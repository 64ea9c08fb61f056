/*
 * Holds one student loaded from a seven-column worksheet row and can copy that row out to another
 * sheet unchanged. UcitajStudenta fills both the parsed properties and a raw-text copy of every
 * cell. WriteResult writes only those raw texts, so output keeps the cells exactly as they were
 * read.
 */
using OfficeOpenXml;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LansaTia
{
    public class Student
    {
        int id;
        string ime;
        List<int> zeliDaRadiStudenti;
        List<int> izbegavaStudente1;
        List<int> izbegavaStudente2;
        double pretestOcena;
        double socijalnaOsobina;

        public int ID { get => id; set => id = value; }
        public string Ime { get => ime; set => ime = value; }
        public List<int> ZeliDaRadiStudenti { get => zeliDaRadiStudenti; set => zeliDaRadiStudenti = value; }
        public List<int> IzbegavaStudente1 { get => izbegavaStudente1; set => izbegavaStudente1 = value; }
        public List<int> IzbegavaStudente2 { get => izbegavaStudente2; set => izbegavaStudente2 = value; }
        public double PretestOcena { get => pretestOcena; set => pretestOcena = value; }
        public double SocijalnaOsobina { get => socijalnaOsobina; set => socijalnaOsobina = value; }

        /// <summary>
        /// Raw cell texts kept for WriteResult; they stay empty until a row is loaded.
        /// </summary>
        string idText = "";
        string imeText = "";
        string pretestOcenaText = "";
        string socijalnaOsobinaText = "";
        string izbegavaStudente2Text = "";
        string izbegavaStudente1Text = "";
        string zeliDaRadiStudentiText = "";

        public Student()
        {
            ZeliDaRadiStudenti = new List<int>();
            IzbegavaStudente1 = new List<int>();
            IzbegavaStudente2 = new List<int>();
        }

        /// <summary>
        /// Returns false and shows a message on the first cell that fails to parse; properties set
        /// before that cell keep their new values.
        /// </summary>
        public bool UcitajStudenta(ExcelWorksheet sheet, int row)
        {
            int col;
            try
            {
                col = 1;
                // Each cell is read twice: first parsed, then the raw text is stored while col++
                // moves to the next column, in the fixed order 1 to 7.
                ID = int.Parse(sheet.Cells[row, col].Text);
                idText = sheet.Cells[row, col++].Text;

                Ime = sheet.Cells[row, col].Text;
                imeText = sheet.Cells[row, col++].Text;

                PretestOcena = double.Parse(sheet.Cells[row, col].Text);
                pretestOcenaText = sheet.Cells[row, col++].Text;

                SocijalnaOsobina = double.Parse(sheet.Cells[row, col].Text);
                socijalnaOsobinaText = sheet.Cells[row, col++].Text;

                // Empty entries are dropped, so an empty cell gives an empty list and "3,,5" gives
                // [3, 5]; any non-numeric entry throws and ends the load.
                IzbegavaStudente2 = sheet.Cells[row, col].Text.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).Select(t => int.Parse(t)).ToList();
                izbegavaStudente2Text = sheet.Cells[row, col++].Text;

                IzbegavaStudente1 = sheet.Cells[row, col].Text.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).Select(t => int.Parse(t)).ToList();
                izbegavaStudente1Text = sheet.Cells[row, col++].Text;

                ZeliDaRadiStudenti = sheet.Cells[row, col].Text.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).Select(t => int.Parse(t)).ToList();
                zeliDaRadiStudentiText = sheet.Cells[row, col++].Text;

                return true;
            }
            catch
            {
                MessageBox.Show("Row " + row + " could not be parsed. Please check file for errors.");
                return false;
            }
        }

        /// <summary>
        /// Writes the texts to columns 1 to 7 in the order they were read, then advances the
        /// caller's row so the next student goes on the line below.
        /// </summary>
        internal void WriteResult(ExcelWorksheet ew, ref int row)
        {
            ew.Cells[row, 1].Value = idText;
            ew.Cells[row, 2].Value = imeText;
            ew.Cells[row, 3].Value = pretestOcenaText;
            ew.Cells[row, 4].Value = socijalnaOsobinaText;
            ew.Cells[row, 5].Value = izbegavaStudente2Text;
            ew.Cells[row, 6].Value = izbegavaStudente1Text;
            ew.Cells[row, 7].Value = zeliDaRadiStudentiText;

            row++;
        }
    }
}
