namespace CamerasNearby
{
	partial class MainForm
	{
		 /// <summary>
		/// Required designer variable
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
			this.map = new System.Windows.Forms.PictureBox();
			this.labelAddress = new System.Windows.Forms.Label();
			this.textBoxAddress = new System.Windows.Forms.TextBox();
			this.buttonFind = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.labelCopyright1 = new System.Windows.Forms.Label();
			this.labelView1 = new System.Windows.Forms.Label();
			this.labelCollected1 = new System.Windows.Forms.Label();
			this.labelName1 = new System.Windows.Forms.Label();
			this.labelName2 = new System.Windows.Forms.Label();
			this.labelCopyright2 = new System.Windows.Forms.Label();
			this.labelCollected2 = new System.Windows.Forms.Label();
			this.labelView2 = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.labelName3 = new System.Windows.Forms.Label();
			this.labelCopyright3 = new System.Windows.Forms.Label();
			this.labelCollected3 = new System.Windows.Forms.Label();
			this.labelView3 = new System.Windows.Forms.Label();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.map)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			this.SuspendLayout();
			// 
			// map
			// 
			this.map.Location = new System.Drawing.Point(363, 19);
			this.map.Name = "map";
			this.map.Size = new System.Drawing.Size(800, 470);
			this.map.TabIndex = 1;
			this.map.TabStop = false;
			// 
			// labelAddress
			// 
			this.labelAddress.AutoSize = true;
			this.labelAddress.Location = new System.Drawing.Point(38, 19);
			this.labelAddress.Name = "labelAddress";
			this.labelAddress.Size = new System.Drawing.Size(75, 13);
			this.labelAddress.TabIndex = 8;
			this.labelAddress.Text = "Enter address:";
			// 
			// textBoxAddress
			// 
			this.textBoxAddress.Location = new System.Drawing.Point(41, 40);
			this.textBoxAddress.Name = "textBoxAddress";
			this.textBoxAddress.Size = new System.Drawing.Size(287, 20);
			this.textBoxAddress.TabIndex = 9;
			this.textBoxAddress.Text = "2100 Woodward Ave, Detroit, MI 48201, USA";
			// 
			// buttonFind
			// 
			this.buttonFind.Location = new System.Drawing.Point(41, 85);
			this.buttonFind.Name = "buttonFind";
			this.buttonFind.Size = new System.Drawing.Size(133, 23);
			this.buttonFind.TabIndex = 13;
			this.buttonFind.Text = "Find cameras nearby";
			this.buttonFind.UseVisualStyleBackColor = true;
			this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Location = new System.Drawing.Point(363, 508);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(255, 170);
			this.pictureBox1.TabIndex = 14;
			this.pictureBox1.TabStop = false;
			// 
			// labelCopyright1
			// 
			this.labelCopyright1.Location = new System.Drawing.Point(360, 746);
			this.labelCopyright1.Name = "labelCopyright1";
			this.labelCopyright1.Size = new System.Drawing.Size(258, 16);
			this.labelCopyright1.TabIndex = 18;
			this.labelCopyright1.Text = "Copyright";
			this.labelCopyright1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.labelCopyright1.Visible = false;
			// 
			// labelView1
			// 
			this.labelView1.Location = new System.Drawing.Point(360, 702);
			this.labelView1.Name = "labelView1";
			this.labelView1.Size = new System.Drawing.Size(258, 16);
			this.labelView1.TabIndex = 16;
			this.labelView1.Text = "View";
			this.labelView1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.labelView1.Visible = false;
			// 
			// labelCollected1
			// 
			this.labelCollected1.Location = new System.Drawing.Point(360, 724);
			this.labelCollected1.Name = "labelCollected1";
			this.labelCollected1.Size = new System.Drawing.Size(258, 16);
			this.labelCollected1.TabIndex = 17;
			this.labelCollected1.Text = "Collected";
			this.labelCollected1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.labelCollected1.Visible = false;
			// 
			// labelName1
			// 
			this.labelName1.Location = new System.Drawing.Point(360, 680);
			this.labelName1.Name = "labelName1";
			this.labelName1.Size = new System.Drawing.Size(258, 16);
			this.labelName1.TabIndex = 22;
			this.labelName1.Text = "Name";
			this.labelName1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.labelName1.Visible = false;
			// 
			// labelName2
			// 
			this.labelName2.Location = new System.Drawing.Point(637, 680);
			this.labelName2.Name = "labelName2";
			this.labelName2.Size = new System.Drawing.Size(258, 16);
			this.labelName2.TabIndex = 27;
			this.labelName2.Text = "Name";
			this.labelName2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.labelName2.Visible = false;
			// 
			// labelCopyright2
			// 
			this.labelCopyright2.Location = new System.Drawing.Point(637, 746);
			this.labelCopyright2.Name = "labelCopyright2";
			this.labelCopyright2.Size = new System.Drawing.Size(258, 16);
			this.labelCopyright2.TabIndex = 26;
			this.labelCopyright2.Text = "Copyright";
			this.labelCopyright2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.labelCopyright2.Visible = false;
			// 
			// labelCollected2
			// 
			this.labelCollected2.Location = new System.Drawing.Point(637, 724);
			this.labelCollected2.Name = "labelCollected2";
			this.labelCollected2.Size = new System.Drawing.Size(258, 16);
			this.labelCollected2.TabIndex = 25;
			this.labelCollected2.Text = "Collected";
			this.labelCollected2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.labelCollected2.Visible = false;
			// 
			// labelView2
			// 
			this.labelView2.Location = new System.Drawing.Point(637, 702);
			this.labelView2.Name = "labelView2";
			this.labelView2.Size = new System.Drawing.Size(258, 16);
			this.labelView2.TabIndex = 24;
			this.labelView2.Text = "View";
			this.labelView2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.labelView2.Visible = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox2.Location = new System.Drawing.Point(640, 508);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(255, 170);
			this.pictureBox2.TabIndex = 23;
			this.pictureBox2.TabStop = false;
			// 
			// labelName3
			// 
			this.labelName3.Location = new System.Drawing.Point(914, 680);
			this.labelName3.Name = "labelName3";
			this.labelName3.Size = new System.Drawing.Size(258, 16);
			this.labelName3.TabIndex = 32;
			this.labelName3.Text = "Name";
			this.labelName3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.labelName3.Visible = false;
			// 
			// labelCopyright3
			// 
			this.labelCopyright3.Location = new System.Drawing.Point(914, 746);
			this.labelCopyright3.Name = "labelCopyright3";
			this.labelCopyright3.Size = new System.Drawing.Size(258, 16);
			this.labelCopyright3.TabIndex = 31;
			this.labelCopyright3.Text = "Copyright";
			this.labelCopyright3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.labelCopyright3.Visible = false;
			// 
			// labelCollected3
			// 
			this.labelCollected3.Location = new System.Drawing.Point(914, 724);
			this.labelCollected3.Name = "labelCollected3";
			this.labelCollected3.Size = new System.Drawing.Size(258, 16);
			this.labelCollected3.TabIndex = 30;
			this.labelCollected3.Text = "Collected";
			this.labelCollected3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.labelCollected3.Visible = false;
			// 
			// labelView3
			// 
			this.labelView3.Location = new System.Drawing.Point(914, 702);
			this.labelView3.Name = "labelView3";
			this.labelView3.Size = new System.Drawing.Size(258, 16);
			this.labelView3.TabIndex = 29;
			this.labelView3.Text = "View";
			this.labelView3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.labelView3.Visible = false;
			// 
			// pictureBox3
			// 
			this.pictureBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox3.Location = new System.Drawing.Point(917, 508);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(255, 170);
			this.pictureBox3.TabIndex = 28;
			this.pictureBox3.TabStop = false;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1194, 771);
			this.Controls.Add(this.labelName3);
			this.Controls.Add(this.labelCopyright3);
			this.Controls.Add(this.labelCollected3);
			this.Controls.Add(this.labelView3);
			this.Controls.Add(this.pictureBox3);
			this.Controls.Add(this.labelName2);
			this.Controls.Add(this.labelCopyright2);
			this.Controls.Add(this.labelCollected2);
			this.Controls.Add(this.labelView2);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.labelName1);
			this.Controls.Add(this.labelCopyright1);
			this.Controls.Add(this.labelCollected1);
			this.Controls.Add(this.labelView1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.buttonFind);
			this.Controls.Add(this.textBoxAddress);
			this.Controls.Add(this.labelAddress);
			this.Controls.Add(this.map);
			this.Name = "MainForm";
			this.Text = "Cameras Nearby Sample";
			((System.ComponentModel.ISupportInitialize)(this.map)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
