namespace LansaTia
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxPutanja = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.numericUpDownIterations = new System.Windows.Forms.NumericUpDown();
            this.buttonPokreniRaspodelu = new System.Windows.Forms.Button();
            this.labelProgres = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.labelIteration = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIterations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxPutanja
            // 
            this.textBoxPutanja.Location = new System.Drawing.Point(17, 39);
            this.textBoxPutanja.Name = "textBoxPutanja";
            this.textBoxPutanja.Size = new System.Drawing.Size(361, 20);
            this.textBoxPutanja.TabIndex = 0;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(384, 37);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(40, 23);
            this.buttonBrowse.TabIndex = 1;
            this.buttonBrowse.Text = "...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // numericUpDownIterations
            // 
            this.numericUpDownIterations.Location = new System.Drawing.Point(17, 103);
            this.numericUpDownIterations.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownIterations.Name = "numericUpDownIterations";
            this.numericUpDownIterations.Size = new System.Drawing.Size(198, 20);
            this.numericUpDownIterations.TabIndex = 5;
            this.numericUpDownIterations.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // buttonPokreniRaspodelu
            // 
            this.buttonPokreniRaspodelu.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPokreniRaspodelu.Location = new System.Drawing.Point(17, 140);
            this.buttonPokreniRaspodelu.Name = "buttonPokreniRaspodelu";
            this.buttonPokreniRaspodelu.Size = new System.Drawing.Size(198, 46);
            this.buttonPokreniRaspodelu.TabIndex = 6;
            this.buttonPokreniRaspodelu.Text = "START";
            this.buttonPokreniRaspodelu.UseVisualStyleBackColor = true;
            this.buttonPokreniRaspodelu.Click += new System.EventHandler(this.buttonPokreniRaspodelu_Click);
            // 
            // labelProgres
            // 
            this.labelProgres.AutoSize = true;
            this.labelProgres.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProgres.Location = new System.Drawing.Point(13, 202);
            this.labelProgres.Name = "labelProgres";
            this.labelProgres.Size = new System.Drawing.Size(48, 20);
            this.labelProgres.TabIndex = 11;
            this.labelProgres.Text = "Uslov";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(17, 225);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(198, 24);
            this.progressBar.TabIndex = 13;
            // 
            // labelIteration
            // 
            this.labelIteration.AutoSize = true;
            this.labelIteration.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelIteration.Location = new System.Drawing.Point(14, 261);
            this.labelIteration.Name = "labelIteration";
            this.labelIteration.Size = new System.Drawing.Size(34, 13);
            this.labelIteration.TabIndex = 14;
            this.labelIteration.Text = "Uslov";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(13, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 20);
            this.label1.TabIndex = 15;
            this.label1.Text = "Input File:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(13, 69);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(132, 20);
            this.label2.TabIndex = 16;
            this.label2.Text = "Iteration Number:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::LansaTia.Properties.Resources.collaboration;
            this.pictureBox1.Location = new System.Drawing.Point(235, 69);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(248, 245);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 17;
            this.pictureBox1.TabStop = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(498, 326);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelIteration);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.labelProgres);
            this.Controls.Add(this.buttonPokreniRaspodelu);
            this.Controls.Add(this.numericUpDownIterations);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxPutanja);
            this.MaximumSize = new System.Drawing.Size(514, 365);
            this.MinimumSize = new System.Drawing.Size(514, 365);
            this.Name = "MainForm";
            this.Text = "Students Division";
            this.Load += new System.EventHandler(this.MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIterations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBoxPutanja;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.NumericUpDown numericUpDownIterations;
        private System.Windows.Forms.Button buttonPokreniRaspodelu;
        private System.Windows.Forms.Label labelProgres;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label labelIteration;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
