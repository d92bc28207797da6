/*
 * Provides a window for eight lines on a board reached through Module. Each line has an Inp/Outp
 * radio pair that sets its bit in direction, and an Led button that toggles its bit in latch.
 * Every change calls Exchange, which sends direction and latch to the board and reads the line
 * states back into levels. Opening the port does a first exchange and starts a 200 ms timer. On
 * each tick the timer paints the LEDs from levels, and it also exchanges first when Auto is
 * checked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace bridaza
{
	
	public partial class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// All eight Led buttons share Led_Click, and each carries its line number in Tag.
		/// </summary>
		private System.Windows.Forms.Button Led0;
		private System.Windows.Forms.Button Led1;
		private System.Windows.Forms.Button Led2;
		private System.Windows.Forms.Timer timerpaint;
		private System.Windows.Forms.Button Led3;
		private System.Windows.Forms.Button Led4;
		private System.Windows.Forms.Button Led5;
		private System.Windows.Forms.Button OpenPort;
		private System.Windows.Forms.Button ClosePort;
		private System.Windows.Forms.Button Led6;
		private System.Windows.Forms.Button Led7;
		private System.Windows.Forms.RadioButton Outp0;
		private System.Windows.Forms.RadioButton Inp0;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.RadioButton Outp1;
		private System.Windows.Forms.RadioButton Inp1;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.RadioButton Outp2;
		private System.Windows.Forms.RadioButton Inp2;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.RadioButton Outp3;
		private System.Windows.Forms.RadioButton Inp3;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.RadioButton Outp4;
		private System.Windows.Forms.RadioButton Inp4;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.RadioButton Outp5;
		private System.Windows.Forms.RadioButton Inp5;
		private System.Windows.Forms.Panel panel7;
		private System.Windows.Forms.RadioButton Outp6;
		private System.Windows.Forms.RadioButton Inp6;
		private System.Windows.Forms.Panel panel8;
		private System.Windows.Forms.RadioButton Outp7;
		private System.Windows.Forms.RadioButton Inp7;
		private System.Windows.Forms.Label Diag;
		private System.Windows.Forms.CheckBox Auto;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
		this.components = new System.ComponentModel.Container();
		this.OpenPort = new System.Windows.Forms.Button();
		this.ClosePort = new System.Windows.Forms.Button();
		this.Led0 = new System.Windows.Forms.Button();
		this.panel1 = new System.Windows.Forms.Panel();
		this.Outp0 = new System.Windows.Forms.RadioButton();
		this.Inp0 = new System.Windows.Forms.RadioButton();
		this.label1 = new System.Windows.Forms.Label();
		this.label2 = new System.Windows.Forms.Label();
		this.Led1 = new System.Windows.Forms.Button();
		this.Led2 = new System.Windows.Forms.Button();
		this.Led3 = new System.Windows.Forms.Button();
		this.timerpaint = new System.Windows.Forms.Timer(this.components);
		this.Led4 = new System.Windows.Forms.Button();
		this.Led5 = new System.Windows.Forms.Button();
		this.Led6 = new System.Windows.Forms.Button();
		this.Led7 = new System.Windows.Forms.Button();
		this.panel2 = new System.Windows.Forms.Panel();
		this.Outp1 = new System.Windows.Forms.RadioButton();
		this.Inp1 = new System.Windows.Forms.RadioButton();
		this.panel3 = new System.Windows.Forms.Panel();
		this.Outp2 = new System.Windows.Forms.RadioButton();
		this.Inp2 = new System.Windows.Forms.RadioButton();
		this.panel4 = new System.Windows.Forms.Panel();
		this.Outp3 = new System.Windows.Forms.RadioButton();
		this.Inp3 = new System.Windows.Forms.RadioButton();
		this.panel5 = new System.Windows.Forms.Panel();
		this.Outp4 = new System.Windows.Forms.RadioButton();
		this.Inp4 = new System.Windows.Forms.RadioButton();
		this.panel6 = new System.Windows.Forms.Panel();
		this.Outp5 = new System.Windows.Forms.RadioButton();
		this.Inp5 = new System.Windows.Forms.RadioButton();
		this.panel7 = new System.Windows.Forms.Panel();
		this.Outp6 = new System.Windows.Forms.RadioButton();
		this.Inp6 = new System.Windows.Forms.RadioButton();
		this.panel8 = new System.Windows.Forms.Panel();
		this.Outp7 = new System.Windows.Forms.RadioButton();
		this.Inp7 = new System.Windows.Forms.RadioButton();
		this.Diag = new System.Windows.Forms.Label();
		this.Auto = new System.Windows.Forms.CheckBox();
		this.panel1.SuspendLayout();
		this.panel2.SuspendLayout();
		this.panel3.SuspendLayout();
		this.panel4.SuspendLayout();
		this.panel5.SuspendLayout();
		this.panel6.SuspendLayout();
		this.panel7.SuspendLayout();
		this.panel8.SuspendLayout();
		this.SuspendLayout();
		// 
		// OpenPort
		// 
		this.OpenPort.Location = new System.Drawing.Point(64, 24);
		this.OpenPort.Name = "OpenPort";
		this.OpenPort.TabIndex = 0;
		this.OpenPort.Text = "OpenPort";
		this.OpenPort.Click += new System.EventHandler(this.OpenPort_Click);
		// 
		// ClosePort
		// 
		this.ClosePort.Location = new System.Drawing.Point(152, 24);
		this.ClosePort.Name = "ClosePort";
		this.ClosePort.TabIndex = 1;
		this.ClosePort.Text = "ClosePort";
		this.ClosePort.Click += new System.EventHandler(this.ClosePort_Click);
		// 
		// Led0
		// 
		this.Led0.BackColor = System.Drawing.Color.Black;
		this.Led0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.Led0.ForeColor = System.Drawing.SystemColors.Desktop;
		this.Led0.Location = new System.Drawing.Point(65, 73);
		this.Led0.Name = "Led0";
		this.Led0.Size = new System.Drawing.Size(14, 16);
		this.Led0.TabIndex = 2;
		this.Led0.Tag = "0";
		this.Led0.Click += new System.EventHandler(this.Led_Click);
		// 
		// panel1
		// 
		this.panel1.Controls.Add(this.Outp0);
		this.panel1.Controls.Add(this.Inp0);
		this.panel1.Location = new System.Drawing.Point(64, 96);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(24, 48);
		this.panel1.TabIndex = 6;
		// 
		// Outp0
		// 
		this.Outp0.Location = new System.Drawing.Point(3, 27);
		this.Outp0.Name = "Outp0";
		this.Outp0.Size = new System.Drawing.Size(13, 12);
		this.Outp0.TabIndex = 7;
		this.Outp0.TabStop = true;
		this.Outp0.Tag = "0";
		this.Outp0.Click += new System.EventHandler(this.Outp_Click);
		// 
		// Inp0
		// 
		this.Inp0.Checked = true;
		this.Inp0.Location = new System.Drawing.Point(3, 4);
		this.Inp0.Name = "Inp0";
		this.Inp0.Size = new System.Drawing.Size(13, 12);
		this.Inp0.TabIndex = 6;
		this.Inp0.TabStop = true;
		this.Inp0.Tag = "0";
		this.Inp0.Click += new System.EventHandler(this.Inp_Click);
		// 
		// label1
		// 
		this.label1.Location = new System.Drawing.Point(16, 99);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(32, 16);
		this.label1.TabIndex = 7;
		this.label1.Text = "Input";
		// 
		// label2
		// 
		this.label2.Location = new System.Drawing.Point(16, 122);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(40, 16);
		this.label2.TabIndex = 8;
		this.label2.Text = "Output";
		// 
		// Led1
		// 
		this.Led1.BackColor = System.Drawing.Color.Black;
		this.Led1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.Led1.ForeColor = System.Drawing.SystemColors.Desktop;
		this.Led1.Location = new System.Drawing.Point(97, 73);
		this.Led1.Name = "Led1";
		this.Led1.Size = new System.Drawing.Size(14, 16);
		this.Led1.TabIndex = 9;
		this.Led1.Tag = "1";
		this.Led1.Click += new System.EventHandler(this.Led_Click);
		// 
		// Led2
		// 
		this.Led2.BackColor = System.Drawing.Color.Black;
		this.Led2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.Led2.ForeColor = System.Drawing.SystemColors.Desktop;
		this.Led2.Location = new System.Drawing.Point(129, 73);
		this.Led2.Name = "Led2";
		this.Led2.Size = new System.Drawing.Size(14, 16);
		this.Led2.TabIndex = 10;
		this.Led2.Tag = "2";
		this.Led2.Click += new System.EventHandler(this.Led_Click);
		// 
		// Led3
		// 
		this.Led3.BackColor = System.Drawing.Color.Black;
		this.Led3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.Led3.ForeColor = System.Drawing.SystemColors.Desktop;
		this.Led3.Location = new System.Drawing.Point(161, 73);
		this.Led3.Name = "Led3";
		this.Led3.Size = new System.Drawing.Size(14, 16);
		this.Led3.TabIndex = 11;
		this.Led3.Tag = "3";
		this.Led3.Click += new System.EventHandler(this.Led_Click);
		// 
		// timerpaint
		// 
		this.timerpaint.Interval = 200;
		this.timerpaint.Tick += new System.EventHandler(this.timerpaint_Tick);
		// 
		// Led4
		// 
		this.Led4.BackColor = System.Drawing.Color.Black;
		this.Led4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.Led4.ForeColor = System.Drawing.SystemColors.Desktop;
		this.Led4.Location = new System.Drawing.Point(194, 73);
		this.Led4.Name = "Led4";
		this.Led4.Size = new System.Drawing.Size(14, 16);
		this.Led4.TabIndex = 12;
		this.Led4.Tag = "4";
		this.Led4.Click += new System.EventHandler(this.Led_Click);
		// 
		// Led5
		// 
		this.Led5.BackColor = System.Drawing.Color.Black;
		this.Led5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.Led5.ForeColor = System.Drawing.SystemColors.Desktop;
		this.Led5.Location = new System.Drawing.Point(225, 73);
		this.Led5.Name = "Led5";
		this.Led5.Size = new System.Drawing.Size(14, 16);
		this.Led5.TabIndex = 13;
		this.Led5.Tag = "5";
		this.Led5.Click += new System.EventHandler(this.Led_Click);
		// 
		// Led6
		// 
		this.Led6.BackColor = System.Drawing.Color.Black;
		this.Led6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.Led6.ForeColor = System.Drawing.SystemColors.Desktop;
		this.Led6.Location = new System.Drawing.Point(257, 73);
		this.Led6.Name = "Led6";
		this.Led6.Size = new System.Drawing.Size(14, 16);
		this.Led6.TabIndex = 14;
		this.Led6.Tag = "6";
		this.Led6.Click += new System.EventHandler(this.Led_Click);
		// 
		// Led7
		// 
		this.Led7.BackColor = System.Drawing.Color.Black;
		this.Led7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.Led7.ForeColor = System.Drawing.SystemColors.Desktop;
		this.Led7.Location = new System.Drawing.Point(289, 73);
		this.Led7.Name = "Led7";
		this.Led7.Size = new System.Drawing.Size(14, 16);
		this.Led7.TabIndex = 15;
		this.Led7.Tag = "7";
		this.Led7.Click += new System.EventHandler(this.Led_Click);
		// 
		// panel2
		// 
		this.panel2.Controls.Add(this.Outp1);
		this.panel2.Controls.Add(this.Inp1);
		this.panel2.Location = new System.Drawing.Point(96, 96);
		this.panel2.Name = "panel2";
		this.panel2.Size = new System.Drawing.Size(24, 48);
		this.panel2.TabIndex = 16;
		// 
		// Outp1
		// 
		this.Outp1.Location = new System.Drawing.Point(3, 27);
		this.Outp1.Name = "Outp1";
		this.Outp1.Size = new System.Drawing.Size(13, 12);
		this.Outp1.TabIndex = 7;
		this.Outp1.TabStop = true;
		this.Outp1.Tag = "1";
		this.Outp1.Click += new System.EventHandler(this.Outp_Click);
		// 
		// Inp1
		// 
		this.Inp1.Checked = true;
		this.Inp1.Location = new System.Drawing.Point(3, 4);
		this.Inp1.Name = "Inp1";
		this.Inp1.Size = new System.Drawing.Size(13, 12);
		this.Inp1.TabIndex = 6;
		this.Inp1.TabStop = true;
		this.Inp1.Tag = "1";
		this.Inp1.Click += new System.EventHandler(this.Inp_Click);
		// 
		// panel3
		// 
		this.panel3.Controls.Add(this.Outp2);
		this.panel3.Controls.Add(this.Inp2);
		this.panel3.Location = new System.Drawing.Point(128, 96);
		this.panel3.Name = "panel3";
		this.panel3.Size = new System.Drawing.Size(24, 48);
		this.panel3.TabIndex = 17;
		// 
		// Outp2
		// 
		this.Outp2.Location = new System.Drawing.Point(3, 27);
		this.Outp2.Name = "Outp2";
		this.Outp2.Size = new System.Drawing.Size(13, 12);
		this.Outp2.TabIndex = 7;
		this.Outp2.TabStop = true;
		this.Outp2.Tag = "2";
		this.Outp2.Click += new System.EventHandler(this.Outp_Click);
		// 
		// Inp2
		// 
		this.Inp2.Checked = true;
		this.Inp2.Location = new System.Drawing.Point(3, 4);
		this.Inp2.Name = "Inp2";
		this.Inp2.Size = new System.Drawing.Size(13, 12);
		this.Inp2.TabIndex = 6;
		this.Inp2.TabStop = true;
		this.Inp2.Tag = "2";
		this.Inp2.Click += new System.EventHandler(this.Inp_Click);
		// 
		// panel4
		// 
		this.panel4.Controls.Add(this.Outp3);
		this.panel4.Controls.Add(this.Inp3);
		this.panel4.Location = new System.Drawing.Point(160, 96);
		this.panel4.Name = "panel4";
		this.panel4.Size = new System.Drawing.Size(24, 48);
		this.panel4.TabIndex = 18;
		// 
		// Outp3
		// 
		this.Outp3.Location = new System.Drawing.Point(3, 27);
		this.Outp3.Name = "Outp3";
		this.Outp3.Size = new System.Drawing.Size(13, 12);
		this.Outp3.TabIndex = 7;
		this.Outp3.TabStop = true;
		this.Outp3.Tag = "3";
		this.Outp3.Click += new System.EventHandler(this.Outp_Click);
		// 
		// Inp3
		// 
		this.Inp3.Checked = true;
		this.Inp3.Location = new System.Drawing.Point(3, 4);
		this.Inp3.Name = "Inp3";
		this.Inp3.Size = new System.Drawing.Size(13, 12);
		this.Inp3.TabIndex = 6;
		this.Inp3.TabStop = true;
		this.Inp3.Tag = "3";
		this.Inp3.Click += new System.EventHandler(this.Inp_Click);
		// 
		// panel5
		// 
		this.panel5.Controls.Add(this.Outp4);
		this.panel5.Controls.Add(this.Inp4);
		this.panel5.Location = new System.Drawing.Point(192, 96);
		this.panel5.Name = "panel5";
		this.panel5.Size = new System.Drawing.Size(24, 48);
		this.panel5.TabIndex = 19;
		// 
		// Outp4
		// 
		this.Outp4.Location = new System.Drawing.Point(3, 27);
		this.Outp4.Name = "Outp4";
		this.Outp4.Size = new System.Drawing.Size(13, 12);
		this.Outp4.TabIndex = 7;
		this.Outp4.TabStop = true;
		this.Outp4.Tag = "4";
		this.Outp4.Click += new System.EventHandler(this.Outp_Click);
		// 
		// Inp4
		// 
		this.Inp4.Checked = true;
		this.Inp4.Location = new System.Drawing.Point(3, 4);
		this.Inp4.Name = "Inp4";
		this.Inp4.Size = new System.Drawing.Size(13, 12);
		this.Inp4.TabIndex = 6;
		this.Inp4.TabStop = true;
		this.Inp4.Tag = "4";
		this.Inp4.Click += new System.EventHandler(this.Inp_Click);
		// 
		// panel6
		// 
		this.panel6.Controls.Add(this.Outp5);
		this.panel6.Controls.Add(this.Inp5);
		this.panel6.Location = new System.Drawing.Point(224, 96);
		this.panel6.Name = "panel6";
		this.panel6.Size = new System.Drawing.Size(24, 48);
		this.panel6.TabIndex = 20;
		// 
		// Outp5
		// 
		this.Outp5.Location = new System.Drawing.Point(3, 27);
		this.Outp5.Name = "Outp5";
		this.Outp5.Size = new System.Drawing.Size(13, 12);
		this.Outp5.TabIndex = 7;
		this.Outp5.TabStop = true;
		this.Outp5.Tag = "5";
		this.Outp5.Click += new System.EventHandler(this.Outp_Click);
		// 
		// Inp5
		// 
		this.Inp5.Checked = true;
		this.Inp5.Location = new System.Drawing.Point(3, 4);
		this.Inp5.Name = "Inp5";
		this.Inp5.Size = new System.Drawing.Size(13, 12);
		this.Inp5.TabIndex = 6;
		this.Inp5.TabStop = true;
		this.Inp5.Tag = "5";
		this.Inp5.Click += new System.EventHandler(this.Inp_Click);
		// 
		// panel7
		// 
		this.panel7.Controls.Add(this.Outp6);
		this.panel7.Controls.Add(this.Inp6);
		this.panel7.Location = new System.Drawing.Point(256, 96);
		this.panel7.Name = "panel7";
		this.panel7.Size = new System.Drawing.Size(24, 48);
		this.panel7.TabIndex = 21;
		// 
		// Outp6
		// 
		this.Outp6.Location = new System.Drawing.Point(3, 27);
		this.Outp6.Name = "Outp6";
		this.Outp6.Size = new System.Drawing.Size(13, 12);
		this.Outp6.TabIndex = 7;
		this.Outp6.TabStop = true;
		this.Outp6.Tag = "6";
		this.Outp6.Click += new System.EventHandler(this.Outp_Click);
		// 
		// Inp6
		// 
		this.Inp6.Checked = true;
		this.Inp6.Location = new System.Drawing.Point(3, 4);
		this.Inp6.Name = "Inp6";
		this.Inp6.Size = new System.Drawing.Size(13, 12);
		this.Inp6.TabIndex = 6;
		this.Inp6.TabStop = true;
		this.Inp6.Tag = "6";
		this.Inp6.Click += new System.EventHandler(this.Inp_Click);
		// 
		// panel8
		// 
		this.panel8.Controls.Add(this.Outp7);
		this.panel8.Controls.Add(this.Inp7);
		this.panel8.Location = new System.Drawing.Point(288, 96);
		this.panel8.Name = "panel8";
		this.panel8.Size = new System.Drawing.Size(24, 48);
		this.panel8.TabIndex = 22;
		// 
		// Outp7
		// 
		this.Outp7.Location = new System.Drawing.Point(3, 27);
		this.Outp7.Name = "Outp7";
		this.Outp7.Size = new System.Drawing.Size(13, 12);
		this.Outp7.TabIndex = 7;
		this.Outp7.TabStop = true;
		this.Outp7.Tag = "7";
		this.Outp7.Click += new System.EventHandler(this.Outp_Click);
		// 
		// Inp7
		// 
		this.Inp7.Checked = true;
		this.Inp7.Location = new System.Drawing.Point(3, 4);
		this.Inp7.Name = "Inp7";
		this.Inp7.Size = new System.Drawing.Size(13, 12);
		this.Inp7.TabIndex = 6;
		this.Inp7.TabStop = true;
		this.Inp7.Tag = "7";
		this.Inp7.Click += new System.EventHandler(this.Inp_Click);
		// 
		// Diag
		// 
		this.Diag.Location = new System.Drawing.Point(64, 160);
		this.Diag.Name = "Diag";
		this.Diag.Size = new System.Drawing.Size(248, 16);
		this.Diag.TabIndex = 23;
		// 
		// Auto
		// 
		this.Auto.Location = new System.Drawing.Point(248, 24);
		this.Auto.Name = "Auto";
		this.Auto.Size = new System.Drawing.Size(48, 24);
		this.Auto.TabIndex = 24;
		this.Auto.Text = "Auto";
		// 
		// Form1
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.ClientSize = new System.Drawing.Size(336, 189);
		this.Controls.Add(this.Auto);
		this.Controls.Add(this.Diag);
		this.Controls.Add(this.panel8);
		this.Controls.Add(this.panel7);
		this.Controls.Add(this.panel6);
		this.Controls.Add(this.panel5);
		this.Controls.Add(this.panel4);
		this.Controls.Add(this.panel3);
		this.Controls.Add(this.panel2);
		this.Controls.Add(this.Led7);
		this.Controls.Add(this.Led6);
		this.Controls.Add(this.Led5);
		this.Controls.Add(this.Led4);
		this.Controls.Add(this.Led3);
		this.Controls.Add(this.Led2);
		this.Controls.Add(this.Led1);
		this.Controls.Add(this.label2);
		this.Controls.Add(this.label1);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.Led0);
		this.Controls.Add(this.ClosePort);
		this.Controls.Add(this.OpenPort);
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "Form1";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Renravo IO Example";
		this.panel1.ResumeLayout(false);
		this.panel2.ResumeLayout(false);
		this.panel3.ResumeLayout(false);
		this.panel4.ResumeLayout(false);
		this.panel5.ResumeLayout(false);
		this.panel6.ResumeLayout(false);
		this.panel7.ResumeLayout(false);
		this.panel8.ResumeLayout(false);
		this.ResumeLayout(false);

		}
		#endregion

		// Bit n of each: line n. direction set: the line is an output (all start as Input, as the
		// radios do); latch: the level written to an output line; levels: as last read from the board.
		private byte direction;
		private byte latch;
		private byte levels;

		/// <summary>
		/// Both bytes go to the board in one call, and levels comes back through ref. On a false
		/// result only Diag changes, so the LEDs keep showing whatever ExchangeLines left in
		/// levels.
		/// </summary>
		private void Exchange()
		{
			if (!Module.ExchangeLines(direction, latch, ref levels))
				Diag.Text = "The exchange with the board failed";
		}

		/// <summary>
		/// Tags hold "0" to "7". For example, Led5 gives 5, so its mask 1 &lt;&lt; 5 is 32.
		/// int.Parse throws if a control is wired up with a Tag that is not numeric.
		/// </summary>
		private static int Line(object sender)
		{
			return int.Parse((string)((Control)sender).Tag);
		}

		private void OpenPort_Click(object sender, System.EventArgs e)
		{
			if (Module.OpenCOMPort())
			{
				Diag.Text = "COM1 is open";
				Exchange();
				// The timer starts only after a successful open, so ticks never exchange or
				// repaint before that.
				timerpaint.Start();
			}
			else
				Diag.Text = "COM1 cannot be opened";
		}

		private void ClosePort_Click(object sender, System.EventArgs e)
		{
			// The timer stops before the port closes, so a tick with Auto checked cannot exchange
			// on a closed port.
			timerpaint.Stop();
			Module.CloseCOMPort();
			Diag.Text = "COM1 is closed";
		}

		private void Inp_Click(object sender, System.EventArgs e)
		{
			direction &= (byte)~(1 << Line(sender));
			Exchange();
		}

		private void Outp_Click(object sender, System.EventArgs e)
		{
			direction |= (byte)(1 << Line(sender));
			Exchange();
		}

		private void Led_Click(object sender, System.EventArgs e)
		{
			// XOR toggles the bit, so two clicks on Led2 take latch from 0 to 4 and back to 0. The
			// button's colour comes from levels, not from latch.
			latch ^= (byte)(1 << Line(sender));
			Exchange();
		}

		private void timerpaint_Tick(object sender, System.EventArgs e)
		{
			// Without Auto, levels changes only on clicks, so each tick just repaints the last
			// values read.
			if (Auto.Checked)
				Exchange();
			for (int line = 0; line < 8; line++)
				Controls["Led" + line].BackColor = (levels & (1 << line)) != 0 ? Color.Lime : Color.Black;
		}

	}
}
