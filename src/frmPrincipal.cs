/*
 * Shows the main window, with six area buttons that each open a modal questionnaire form using the
 * matching CuestionarioConfig. The constructor builds the configurations dictionary, and each
 * click handler looks its key up there. On load, and again after each dialog closes,
 * RevisarCuestionario scans the backup folder for files named "<prefix>_Respaldo_<user>.txt". For
 * each area prefix it finds, it shows a marker image with a tooltip. The user name and the backup
 * folder come from Globales and are shared with the scan.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace IOPU
{
    public partial class frmPrincipal : Form
    {
        /// <summary>
        /// Keyed by main area code. The click handlers use the literal keys "Fm", "B", "Q", "A",
        /// "S" and "H", and a key missing from this dictionary makes its handler throw
        /// KeyNotFoundException.
        /// </summary>
        Dictionary<string, CuestionarioConfig> configuraciones;
        public frmPrincipal()
        {
            InitializeComponent();
            // Runs after InitializeComponent and before the form can raise any click, so the
            // dictionary always exists by the time a handler reads it.
            InicializarConfiguraciones();
        }

        /// <summary>
        /// Every entry sets prefijoRespaldo equal to its dictionary key. That matters because
        /// ObtenerCuestionariosContestados reads the prefix back from backup file names, and
        /// RevisarCuestionario compares it against these same codes. TotalGrupos is 10 for all six
        /// entries.
        /// </summary>
        private void InicializarConfiguraciones()
        {
            configuraciones = new Dictionary<string, CuestionarioConfig>
            {
                ["Fm"] = new CuestionarioConfig
                {
                    NombreCuestionario = "Físico Matemático (Fm)",
                    ArchivoPreguntas = "ipu_preguntasFm.txt",
                    TotalGrupos = 10,
                    PrioridadMaxima = 8,
                    TituloPantalla = "Inventario de Preferencias Universitarias Fm",
                    prefijoRespaldo = "Fm"                    
                },
                ["B"] = new CuestionarioConfig
                {
                    NombreCuestionario = "Ciencias Biológicas (B)",
                    ArchivoPreguntas = "ipu_preguntasB.txt",
                    TotalGrupos = 10,
                    PrioridadMaxima = 7,
                    TituloPantalla = "Inventario de Preferencias Universitarias B",
                    prefijoRespaldo = "B"                    
                },
                ["Q"] = new CuestionarioConfig
                {
                    NombreCuestionario = "Ciencias Químicas (Q)",
                    ArchivoPreguntas = "ipu_preguntasQ.txt",
                    TotalGrupos = 10,
                    PrioridadMaxima = 7,
                    TituloPantalla = "Inventario de Preferencias Universitarias Q",
                    prefijoRespaldo = "Q"
                },
                ["A"] = new CuestionarioConfig
                {
                    NombreCuestionario = "Administración (A)",
                    ArchivoPreguntas = "ipu_preguntasA.txt",
                    TotalGrupos = 10,
                    PrioridadMaxima = 9,
                    TituloPantalla = "Inventario de Preferencias Universitarias A",
                    prefijoRespaldo = "A"
                },
                ["S"] = new CuestionarioConfig
                {
                    NombreCuestionario = "Ciencias Sociales (S)",
                    ArchivoPreguntas = "ipu_preguntasS.txt",
                    TotalGrupos = 10,
                    PrioridadMaxima = 6,
                    TituloPantalla = "Inventario de Preferencias Universitarias S",
                    prefijoRespaldo = "S"
                },
                ["H"] = new CuestionarioConfig
                {
                    NombreCuestionario = "Ciencias Humanas (H)",
                    ArchivoPreguntas = "ipu_preguntasH.txt",
                    TotalGrupos = 10,
                    PrioridadMaxima = 10,
                    TituloPantalla = "Inventario de Preferencias Universitarias H",
                    prefijoRespaldo = "H"
                }
            };
        }

        private void frmPrincipal_Load(object sender, EventArgs e)
        {
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            // Appends the assembly version and the current user name to the designer title, so the
            // title reads "Inventarios de Preferencias Universitarias(<version>) - <user>".
            this.Text += "(" + version.ToString() + ") - " + Globales.NombreUsuario;
            // Sets the markers from files already on disk before the user opens any questionnaire.
            RevisarCuestionario();
        }

        /// <summary>
        /// Collects the area prefix of each backup file belonging to the current user. For example,
        /// "Q_Respaldo_&lt;user&gt;.txt" yields "Q". On any exception it shows a message and
        /// returns the prefixes gathered so far, possibly none, so a failed scan leaves every
        /// marker hidden instead of crashing the form.
        /// </summary>
        private HashSet<string> ObtenerCuestionariosContestados()
        {
            var cuestionariosContestados = new HashSet<string>();

            try
            {
                // Makes sure the folder exists first, because Directory.GetFiles throws
                // DirectoryNotFoundException for a missing path.
                Globales.AsegurarCarpetaRespaldo();
                // The wildcard only matches names that end in "_Respaldo_" plus this user's name
                // plus ".txt", so other users' backups in the same folder are ignored.
                var archivosRespaldo = Directory.GetFiles(Globales.carpetaRespaldo, "*_Respaldo_" + Globales.NombreUsuario + ".txt");

                foreach (var archivo in archivosRespaldo)
                {
                    var nombreSinExtension = Path.GetFileNameWithoutExtension(archivo);
                    // Splits on the whole separator string rather than on characters, so
                    // underscores elsewhere in the prefix do not break it apart.
                    var partes = nombreSinExtension.Split(new[] { "_Respaldo_" }, StringSplitOptions.None);

                    // A name containing the separator more than once splits into three or more
                    // parts and is skipped. This happens, for example, when the user name itself
                    // contains "_Respaldo_".
                    if (partes.Length == 2)
                    {
                        var cuestionario = partes[0];
                        // HashSet ignores repeats, so the result has at most one entry per prefix.
                        cuestionariosContestados.Add(cuestionario);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error al obtener cuestionarios contestados: {ex.Message}");
            }

            return cuestionariosContestados;
        }
        /// <summary>
        /// Pairs each code with its picture box by index in two parallel arrays, so the two arrays
        /// must stay the same length and in the same order. A found prefix that is not in this
        /// array, such as a stray file, simply has no marker.
        /// </summary>
        private void RevisarCuestionario()
        {
            var cuestionarios = new[] { "Fm", "B", "Q", "A", "S", "H" };
            var pictureBoxes = new[] { pbFm, pbB, pbQ, pbA, pbS, pbH };
            string avisoRespaldo = "Este cuestionario tiene alguna respaldo.";

            var cuestionariosContestados = ObtenerCuestionariosContestados();

            for (int i = 0; i < cuestionarios.Length; i++)
            {
                var cuestionario = cuestionarios[i];
                var pictureBox = pictureBoxes[i];

                // Visibility is set both ways on each call, so a marker disappears again if its
                // backup file is gone by the next refresh.
                if (cuestionariosContestados.Contains(cuestionario))
                {
                    pictureBox.Visible = true;
                    // Every marker gets the same tooltip text. Calling SetToolTip again on a later
                    // refresh replaces the earlier text instead of adding a second tooltip.
                    toolTip1.SetToolTip(pictureBox, avisoRespaldo);
                }
                else
                {
                    pictureBox.Visible = false;
                }
            }
        }
        /// <summary>
        /// Every area handler follows the same steps. ShowDialog blocks until the questionnaire
        /// closes, the using block then disposes the form, and only afterwards does
        /// RevisarCuestionario run, so any backup written during the session is reflected at once.
        /// </summary>
        private void btnFm_Click(object sender, EventArgs e)
        {
            var config = configuraciones["Fm"];
            using (var frm = new frmCuestionarioX(config))
                frm.ShowDialog();
            RevisarCuestionario();
        }

        /// <summary>
        /// Same steps as btnFm_Click, with the "H" configuration.
        /// </summary>
        private void btnH_Click(object sender, EventArgs e)
        {
            var config = configuraciones["H"];
            using (var frm = new frmCuestionarioX(config))
                frm.ShowDialog();
            RevisarCuestionario();
        }
        /// <summary>
        /// Same steps as btnFm_Click, with the "B" configuration.
        /// </summary>
        private void btnB_Click(object sender, EventArgs e)
        {
            var config = configuraciones["B"];
            using (var frm = new frmCuestionarioX(config))
                frm.ShowDialog();
            RevisarCuestionario();
        }

        /// <summary>
        /// Same steps as btnFm_Click, with the "Q" configuration.
        /// </summary>
        private void btnQ_Click(object sender, EventArgs e)
        {
            var config = configuraciones["Q"];
            using (var frm = new frmCuestionarioX(config))
                frm.ShowDialog();
            RevisarCuestionario();
        }

        /// <summary>
        /// Same steps as btnFm_Click, with the "S" configuration.
        /// </summary>
        private void btnS_Click(object sender, EventArgs e)
        {
            var config = configuraciones["S"];
            using (var frm = new frmCuestionarioX(config))
                frm.ShowDialog();
            RevisarCuestionario();
        }

        /// <summary>
        /// Same steps as btnFm_Click, with the "A" configuration.
        /// </summary>
        private void btnA_Click(object sender, EventArgs e)
        {
            var config = configuraciones["A"];
            using (var frm = new frmCuestionarioX(config))
                frm.ShowDialog();
            RevisarCuestionario();
        }

        #region Designer
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns toolTip1, which is created with it in InitializeComponent, so
            // disposing the container also releases the tooltip.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnFm;
        private System.Windows.Forms.Button btnQ;
        private System.Windows.Forms.Button btnB;
        private System.Windows.Forms.Button btnS;
        private System.Windows.Forms.Button btnH;
        private System.Windows.Forms.Button btnA;
        private PictureBox pbB;
        private PictureBox pbFm;
        private PictureBox pbQ;
        private PictureBox pbA;
        private PictureBox pbS;
        private PictureBox pbH;
        /// <summary>
        /// Shared by all six markers. It is registered in components, so it lives and is disposed
        /// together with the form.
        /// </summary>
        private ToolTip toolTip1;
        private System.ComponentModel.IContainer components = null;


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPrincipal));
            this.label1 = new System.Windows.Forms.Label();
            this.btnFm = new System.Windows.Forms.Button();
            this.btnQ = new System.Windows.Forms.Button();
            this.btnB = new System.Windows.Forms.Button();
            this.btnS = new System.Windows.Forms.Button();
            this.btnH = new System.Windows.Forms.Button();
            this.btnA = new System.Windows.Forms.Button();
            this.pbB = new System.Windows.Forms.PictureBox();
            this.pbFm = new System.Windows.Forms.PictureBox();
            this.pbQ = new System.Windows.Forms.PictureBox();
            this.pbA = new System.Windows.Forms.PictureBox();
            this.pbS = new System.Windows.Forms.PictureBox();
            this.pbH = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pbB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbQ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbH)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(542, 48);
            this.label1.TabIndex = 0;
            this.label1.Text = "Inventario de Preferencias Universitarias 2";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnFm
            // 
            this.btnFm.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFm.Image = ((System.Drawing.Image)(resources.GetObject("btnFm.Image")));
            this.btnFm.Location = new System.Drawing.Point(12, 51);
            this.btnFm.Name = "btnFm";
            this.btnFm.Size = new System.Drawing.Size(128, 144);
            this.btnFm.TabIndex = 1;
            this.btnFm.Text = "Físico Matemático(Fm)";
            this.btnFm.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnFm.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnFm.UseVisualStyleBackColor = true;
            this.btnFm.Click += new System.EventHandler(this.btnFm_Click);
            // 
            // btnQ
            // 
            this.btnQ.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnQ.Image = ((System.Drawing.Image)(resources.GetObject("btnQ.Image")));
            this.btnQ.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnQ.Location = new System.Drawing.Point(396, 51);
            this.btnQ.Name = "btnQ";
            this.btnQ.Size = new System.Drawing.Size(128, 144);
            this.btnQ.TabIndex = 2;
            this.btnQ.Text = "Ciencias Químicas(Q)";
            this.btnQ.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnQ.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnQ.UseVisualStyleBackColor = true;
            this.btnQ.Click += new System.EventHandler(this.btnQ_Click);
            // 
            // btnB
            // 
            this.btnB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnB.Image = ((System.Drawing.Image)(resources.GetObject("btnB.Image")));
            this.btnB.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnB.Location = new System.Drawing.Point(204, 51);
            this.btnB.Name = "btnB";
            this.btnB.Size = new System.Drawing.Size(128, 144);
            this.btnB.TabIndex = 3;
            this.btnB.Text = "Ciencias Biológicas(B)";
            this.btnB.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnB.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnB.UseVisualStyleBackColor = true;
            this.btnB.Click += new System.EventHandler(this.btnB_Click);
            // 
            // btnS
            // 
            this.btnS.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnS.Image = ((System.Drawing.Image)(resources.GetObject("btnS.Image")));
            this.btnS.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnS.Location = new System.Drawing.Point(204, 235);
            this.btnS.Name = "btnS";
            this.btnS.Size = new System.Drawing.Size(128, 144);
            this.btnS.TabIndex = 6;
            this.btnS.Text = "Ciencias Sociales(S)";
            this.btnS.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnS.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnS.UseVisualStyleBackColor = true;
            this.btnS.Click += new System.EventHandler(this.btnS_Click);
            // 
            // btnH
            // 
            this.btnH.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnH.Image = ((System.Drawing.Image)(resources.GetObject("btnH.Image")));
            this.btnH.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnH.Location = new System.Drawing.Point(396, 235);
            this.btnH.Name = "btnH";
            this.btnH.Size = new System.Drawing.Size(128, 144);
            this.btnH.TabIndex = 5;
            this.btnH.Text = "Ciencias Humanas(H)";
            this.btnH.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnH.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnH.UseVisualStyleBackColor = true;
            this.btnH.Click += new System.EventHandler(this.btnH_Click);
            // 
            // btnA
            // 
            this.btnA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnA.Image = ((System.Drawing.Image)(resources.GetObject("btnA.Image")));
            this.btnA.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnA.Location = new System.Drawing.Point(12, 235);
            this.btnA.Name = "btnA";
            this.btnA.Size = new System.Drawing.Size(128, 144);
            this.btnA.TabIndex = 4;
            this.btnA.Text = "Administración(A)";
            this.btnA.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnA.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnA.UseVisualStyleBackColor = true;
            this.btnA.Click += new System.EventHandler(this.btnA_Click);
            // 
            // pbB
            // 
            this.pbB.BackColor = Color.FromArgb(255, 192, 192);
            this.pbB.Image = ((System.Drawing.Image)(resources.GetObject("pbB.Image")));
            this.pbB.Location = new System.Drawing.Point(204, 92);
            this.pbB.Name = "pbB";
            this.pbB.Size = new System.Drawing.Size(35, 35);
            this.pbB.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbB.TabIndex = 8;
            this.pbB.TabStop = false;
            this.pbB.Visible = false;
            // 
            // pbFm
            // 
            this.pbFm.BackColor = Color.FromArgb(255, 192, 192);
            this.pbFm.Image = ((System.Drawing.Image)(resources.GetObject("pbFm.Image")));
            this.pbFm.Location = new System.Drawing.Point(12, 92);
            this.pbFm.Name = "pbFm";
            this.pbFm.Size = new System.Drawing.Size(35, 35);
            this.pbFm.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbFm.TabIndex = 9;
            this.pbFm.TabStop = false;
            this.pbFm.Visible = false;
            // 
            // pbQ
            // 
            this.pbQ.BackColor = Color.FromArgb(255, 192, 192);
            this.pbQ.Image = ((System.Drawing.Image)(resources.GetObject("pbQ.Image")));
            this.pbQ.Location = new System.Drawing.Point(396, 92);
            this.pbQ.Name = "pbQ";
            this.pbQ.Size = new System.Drawing.Size(35, 35);
            this.pbQ.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbQ.TabIndex = 10;
            this.pbQ.TabStop = false;
            this.pbQ.Visible = false;
            // 
            // pbA
            // 
            this.pbA.BackColor = Color.FromArgb(255, 192, 192);
            this.pbA.Image = ((System.Drawing.Image)(resources.GetObject("pbA.Image")));
            this.pbA.Location = new System.Drawing.Point(12, 286);
            this.pbA.Name = "pbA";
            this.pbA.Size = new System.Drawing.Size(35, 35);
            this.pbA.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbA.TabIndex = 11;
            this.pbA.TabStop = false;
            this.pbA.Visible = false;
            // 
            // pbS
            // 
            this.pbS.BackColor = Color.FromArgb(255, 192, 192);
            this.pbS.Image = ((System.Drawing.Image)(resources.GetObject("pbS.Image")));
            this.pbS.Location = new System.Drawing.Point(204, 286);
            this.pbS.Name = "pbS";
            this.pbS.Size = new System.Drawing.Size(35, 35);
            this.pbS.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbS.TabIndex = 12;
            this.pbS.TabStop = false;
            this.pbS.Visible = false;
            // 
            // pbH
            // 
            this.pbH.BackColor = Color.FromArgb(255, 192, 192);
            this.pbH.Image = ((System.Drawing.Image)(resources.GetObject("pbH.Image")));
            this.pbH.Location = new System.Drawing.Point(396, 286);
            this.pbH.Name = "pbH";
            this.pbH.Size = new System.Drawing.Size(35, 35);
            this.pbH.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbH.TabIndex = 13;
            this.pbH.TabStop = false;
            this.pbH.Visible = false;
            // 
            // frmPrincipal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(542, 414);
            this.Controls.Add(this.pbH);
            this.Controls.Add(this.pbS);
            this.Controls.Add(this.pbA);
            this.Controls.Add(this.pbQ);
            this.Controls.Add(this.pbFm);
            this.Controls.Add(this.pbB);
            this.Controls.Add(this.btnS);
            this.Controls.Add(this.btnH);
            this.Controls.Add(this.btnA);
            this.Controls.Add(this.btnB);
            this.Controls.Add(this.btnQ);
            this.Controls.Add(this.btnFm);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPrincipal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Inventarios de Preferencias Universitarias";
            this.Load += new System.EventHandler(this.frmPrincipal_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbQ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbH)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #endregion
    }
}
