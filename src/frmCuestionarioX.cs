/*
 * Shows one area's statements a group at a time, takes a priority for each, and ranks the area's
 * subcategories by their summed priorities. Load reads and checks the question file, builds one
 * label-and-combo row per statement, restores any backup and jumps to the first incomplete group.
 * The combos write straight into the shared prioridades array. Validation, the backup file and the
 * final sums all read from that array. Each valid group is saved before moving on, and closing
 * saves again whenever any priority is non-zero.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace IOPU
{
    /// <summary>
    /// The questionnaire of one area. In each group the user gives every statement a priority from
    /// 1 (liked most) to PrioridadMaxima; the results add up each subcategory's priorities.
    /// </summary>
    public partial class frmCuestionarioX : Form
    {
        CuestionarioConfig config;
        /// <summary>
        /// Built from the area prefix and Globales.NombreUsuario, so each user keeps a separate
        /// backup for each area.
        /// </summary>
        string rutaRespaldo;
        (string Codigo, string Texto)[][] preguntas;
        /// <summary>
        /// [group, statement]; 0 means no priority given yet.
        /// </summary>
        int[,] prioridades;
        /// <summary>
        /// Index of the shown group, from 0 to TotalGrupos - 1; the combo handlers write into this
        /// row of prioridades.
        /// </summary>
        int grupoActual;
        Label[] lblAfirmaciones;
        ComboBox[] cboPrioridades;

        public frmCuestionarioX(CuestionarioConfig config)
        {
            InitializeComponent();
            this.config = config;
            Text = config.TituloPantalla;
            lblNombre.Text = config.NombreCuestionario;
            // Each group holds exactly PrioridadMaxima statements, so one dimension is both the
            // statement index and the number of priorities; every cell starts at 0.
            prioridades = new int[config.TotalGrupos, config.PrioridadMaxima];
            rutaRespaldo = Path.Combine(Globales.carpetaRespaldo, config.prefijoRespaldo + "_Respaldo_" + Globales.NombreUsuario + ".txt");
        }

        /// <summary>
        /// Reads a question file: one statement a line, "code|text", PrioridadMaxima lines a group
        /// and TotalGrupos groups; blank lines are ignored. Each group must hold one statement for
        /// each subcategory of the area, otherwise InvalidDataException.
        /// </summary>
        public static (string Codigo, string Texto)[][] LeerPreguntas(CuestionarioConfig config, string ruta)
        {
            // Sorted ordinally so it can be compared element by element with each group's sorted
            // codes; the area therefore needs exactly PrioridadMaxima subcategories, or every
            // group fails.
            var codigos = Categoria.ObtenerPorCategoriaPrincipal(config.prefijoRespaldo)
                .Select(c => c.CodigoSubcategoria).OrderBy(c => c, StringComparer.Ordinal).ToList();
            // Whitespace-only lines are dropped before counting, so a trailing empty line does not
            // change the total.
            var lineas = File.ReadAllLines(ruta).Where(l => l.Trim() != "").ToArray();
            if (lineas.Length != config.TotalGrupos * config.PrioridadMaxima)
                throw new InvalidDataException($"{Path.GetFileName(ruta)} tiene {lineas.Length} afirmaciones; se esperaban {config.TotalGrupos * config.PrioridadMaxima}.");

            var grupos = new (string Codigo, string Texto)[config.TotalGrupos][];
            for (int g = 0; g < grupos.Length; g++)
            {
                grupos[g] = lineas.Skip(g * config.PrioridadMaxima).Take(config.PrioridadMaxima).Select(l =>
                {
                    // Splitting into at most two parts lets the text itself contain '|'; a line
                    // with no '|' gets an empty text.
                    var partes = l.Split(new[] { '|' }, 2);
                    return (partes[0].Trim(), partes.Length > 1 ? partes[1].Trim() : "");
                }).ToArray();
                // A repeated code fails too: with codes A,B,C, a group A,A,C sorts to A,A,C and
                // differs from A,B,C.
                if (!grupos[g].Select(p => p.Codigo).OrderBy(c => c, StringComparer.Ordinal).SequenceEqual(codigos))
                    throw new InvalidDataException($"El grupo {g + 1} de {Path.GetFileName(ruta)} no tiene una afirmación de cada subcategoría.");
            }
            return grupos;
        }

        private void frmCuestionarioX_Load(object sender, EventArgs e)
        {
            try
            {
                preguntas = LeerPreguntas(config, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, config.ArchivoPreguntas));
            }
            catch (Exception ex)
            {
                MessageBox.Show($"No se pudo leer el cuestionario: {ex.Message}");
                // The form closes before any row exists; prioridades is still all zero, so the
                // closing handler writes no backup.
                Close();
                return;
            }
            CrearFilas();
            // Loaded before the group is chosen, because the loop below reads the restored
            // priorities.
            CargarRespaldo();
            // Goes on at the first group that is not complete.
            while (grupoActual < config.TotalGrupos - 1 && ValidarGrupo(grupoActual) == null)
                grupoActual++;
            // The loop never passes the last group, so a fully answered backup reopens on it
            // rather than on the results; with groups 1 and 2 complete and group 3 half done,
            // group 3 is shown.
            MostrarGrupo();
        }

        /// <summary>
        /// One label and one priority list for each statement of a group.
        /// </summary>
        private void CrearFilas()
        {
            int n = config.PrioridadMaxima;
            lblAfirmaciones = new Label[n];
            cboPrioridades = new ComboBox[n];
            for (int f = 0; f < n; f++)
            {
                // A copy per iteration, because the for variable is shared by every handler
                // created in the loop.
                int fila = f;
                lblAfirmaciones[f] = new Label { Location = new Point(12, 80 + f * 32), Size = new Size(540, 26), TextAlign = ContentAlignment.MiddleLeft };
                var cbo = new ComboBox { Name = "cboPrioridad" + f, DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(560, 82 + f * 32), Width = 60 };
                // Item 0 is blank, so a combo's SelectedIndex equals its priority and 0 means none
                // given.
                cbo.Items.Add("");
                for (int p = 1; p <= n; p++)
                    cbo.Items.Add(p.ToString());
                // Writes into whichever group is current when the choice changes, so the same
                // combos serve every group.
                cbo.SelectedIndexChanged += (s, ev) => prioridades[grupoActual, fila] = cbo.SelectedIndex;
                cboPrioridades[f] = cbo;
                Controls.Add(lblAfirmaciones[f]);
                Controls.Add(cbo);
            }
            ClientSize = new Size(ClientSize.Width, 130 + n * 32);
        }

        private void MostrarGrupo()
        {
            lblGrupo.Text = $"Grupo {grupoActual + 1} de {config.TotalGrupos}: da a cada afirmación una prioridad distinta, de 1 (la que más te gusta) a {config.PrioridadMaxima}.";
            for (int f = 0; f < config.PrioridadMaxima; f++)
            {
                lblAfirmaciones[f].Text = preguntas[grupoActual][f].Texto;
                // Setting SelectedIndex raises the handler, which writes the same value back into
                // the now current group.
                cboPrioridades[f].SelectedIndex = prioridades[grupoActual, f];
            }
            btnAnterior.Enabled = grupoActual > 0;
            btnSiguiente.Text = grupoActual == config.TotalGrupos - 1 ? "Terminar" : "Siguiente";
        }

        /// <summary>
        /// Returns what is wrong with a group's priorities, or null when each number is given once.
        /// </summary>
        private string ValidarGrupo(int grupo)
        {
            var dadas = new HashSet<int>();
            // Statements are checked in order and the first problem is reported. With every value
            // in 1..PrioridadMaxima, having no zero and no repeat means each priority is used
            // exactly once; for example, 2,2,3 fails at statement 2.
            for (int f = 0; f < config.PrioridadMaxima; f++)
            {
                if (prioridades[grupo, f] == 0)
                    return $"Falta la prioridad de la afirmación {f + 1}.";
                if (!dadas.Add(prioridades[grupo, f]))
                    return $"La prioridad {prioridades[grupo, f]} está repetida.";
            }
            return null;
        }

        private void btnSiguiente_Click(object sender, EventArgs e)
        {
            string error = ValidarGrupo(grupoActual);
            lblMensaje.Text = error ?? "";
            if (error != null)
                return;
            // Saved only once the group passes validation, and before moving on or showing the
            // results.
            GuardarRespaldo();
            if (grupoActual == config.TotalGrupos - 1)
            {
                MostrarResultados();
                return;
            }
            grupoActual++;
            MostrarGrupo();
        }

        private void btnAnterior_Click(object sender, EventArgs e)
        {
            // Going back skips validation: the current group's unfinished answers stay in
            // prioridades. The button is disabled on the first group, so the index never drops
            // below 0.
            lblMensaje.Text = "";
            grupoActual--;
            MostrarGrupo();
        }

        /// <summary>
        /// Lists the subcategories from the lowest sum of priorities (the most preferred) down.
        /// </summary>
        private void MostrarResultados()
        {
            // Every code in preguntas is a key here, because LeerPreguntas required each group to
            // match this subcategory list.
            var sumas = Categoria.ObtenerPorCategoriaPrincipal(config.prefijoRespaldo).ToDictionary(c => c.CodigoSubcategoria, c => 0);
            // Each subcategory appears once per group, so its sum runs from TotalGrupos to
            // TotalGrupos × PrioridadMaxima; for example, priorities 1, 3 and 2 over three groups
            // give 6.
            for (int g = 0; g < config.TotalGrupos; g++)
                for (int f = 0; f < config.PrioridadMaxima; f++)
                    sumas[preguntas[g][f].Codigo] += prioridades[g, f];

            // OrderBy is stable, so ties keep Categoria's order.
            foreach (var suma in sumas.OrderBy(s => s.Value))
                lstResultados.Items.Add($"{suma.Value}  {suma.Key}: {Categoria.ObtenerPorCodigos(config.prefijoRespaldo, suma.Key).Descripcion}");
            lblGrupo.Text = "Resultados: la subcategoría con la suma más baja es la que más te gusta.";
            lstResultados.Visible = true;
            lstResultados.BringToFront();
            // With both buttons disabled, the results are built only once.
            btnAnterior.Enabled = btnSiguiente.Enabled = false;
        }

        /// <summary>
        /// The backup holds one line a group: its priorities in statement order, separated by
        /// commas, 0 where none is given.
        /// </summary>
        private void GuardarRespaldo()
        {
            // The whole file is rewritten each time, unfinished groups included; a seven-statement
            // group with only two priorities given is written as 3,1,0,0,0,0,0.
            Globales.AsegurarCarpetaRespaldo();
            File.WriteAllLines(rutaRespaldo, Enumerable.Range(0, config.TotalGrupos)
                .Select(g => string.Join(",", Enumerable.Range(0, config.PrioridadMaxima).Select(f => prioridades[g, f]))));
        }

        private void CargarRespaldo()
        {
            if (!File.Exists(rutaRespaldo))
                return;
            var lineas = File.ReadAllLines(rutaRespaldo);
            // Parsed into a separate array, so a rejected file leaves prioridades all zero.
            var leidas = new int[config.TotalGrupos, config.PrioridadMaxima];
            // The line count, the values per line and each value's range 0..PrioridadMaxima must
            // all match; repeated priorities are not checked here, and ValidarGrupo catches them
            // later.
            bool valido = lineas.Length == config.TotalGrupos;
            for (int g = 0; valido && g < config.TotalGrupos; g++)
            {
                var valores = lineas[g].Split(',');
                valido = valores.Length == config.PrioridadMaxima;
                for (int f = 0; valido && f < config.PrioridadMaxima; f++)
                    valido = int.TryParse(valores[f], out leidas[g, f]) && leidas[g, f] >= 0 && leidas[g, f] <= config.PrioridadMaxima;
            }
            if (valido)
                prioridades = leidas;
            else
                lblMensaje.Text = "El respaldo no corresponde a este cuestionario; se empieza sin respuestas.";
        }

        /// <summary>
        /// Also runs after a failed load and after the results; when every priority is 0, no file
        /// is written.
        /// </summary>
        private void frmCuestionarioX_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Keeps what was given, even in a group left half done.
            if (prioridades.Cast<int>().Any(p => p != 0))
                GuardarRespaldo();
        }

        #region Designer
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Label lblNombre;
        private System.Windows.Forms.Label lblGrupo;
        private System.Windows.Forms.Label lblMensaje;
        private System.Windows.Forms.Button btnAnterior;
        private System.Windows.Forms.Button btnSiguiente;
        private System.Windows.Forms.ListBox lstResultados;
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblNombre = new System.Windows.Forms.Label();
            this.lblGrupo = new System.Windows.Forms.Label();
            this.lblMensaje = new System.Windows.Forms.Label();
            this.btnAnterior = new System.Windows.Forms.Button();
            this.btnSiguiente = new System.Windows.Forms.Button();
            this.lstResultados = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // lblNombre
            // 
            this.lblNombre.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblNombre.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNombre.Name = "lblNombre";
            this.lblNombre.Size = new System.Drawing.Size(632, 40);
            this.lblNombre.TabIndex = 0;
            this.lblNombre.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblGrupo
            // 
            this.lblGrupo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGrupo.Location = new System.Drawing.Point(12, 42);
            this.lblGrupo.Name = "lblGrupo";
            this.lblGrupo.Size = new System.Drawing.Size(608, 32);
            this.lblGrupo.TabIndex = 1;
            // 
            // lblMensaje
            // 
            this.lblMensaje.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblMensaje.ForeColor = System.Drawing.Color.DarkRed;
            this.lblMensaje.Location = new System.Drawing.Point(12, 332);
            this.lblMensaje.Name = "lblMensaje";
            this.lblMensaje.Size = new System.Drawing.Size(400, 40);
            this.lblMensaje.TabIndex = 2;
            // 
            // btnAnterior
            // 
            this.btnAnterior.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnterior.Location = new System.Drawing.Point(424, 338);
            this.btnAnterior.Name = "btnAnterior";
            this.btnAnterior.Size = new System.Drawing.Size(95, 28);
            this.btnAnterior.TabIndex = 3;
            this.btnAnterior.Text = "Anterior";
            this.btnAnterior.UseVisualStyleBackColor = true;
            this.btnAnterior.Click += new System.EventHandler(this.btnAnterior_Click);
            // 
            // btnSiguiente
            // 
            this.btnSiguiente.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSiguiente.Location = new System.Drawing.Point(525, 338);
            this.btnSiguiente.Name = "btnSiguiente";
            this.btnSiguiente.Size = new System.Drawing.Size(95, 28);
            this.btnSiguiente.TabIndex = 4;
            this.btnSiguiente.Text = "Siguiente";
            this.btnSiguiente.UseVisualStyleBackColor = true;
            this.btnSiguiente.Click += new System.EventHandler(this.btnSiguiente_Click);
            // 
            // lstResultados
            // 
            this.lstResultados.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstResultados.Location = new System.Drawing.Point(12, 80);
            this.lstResultados.Name = "lstResultados";
            this.lstResultados.Size = new System.Drawing.Size(608, 246);
            this.lstResultados.TabIndex = 5;
            this.lstResultados.Visible = false;
            // 
            // frmCuestionarioX
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(632, 378);
            this.Controls.Add(this.lstResultados);
            this.Controls.Add(this.btnSiguiente);
            this.Controls.Add(this.btnAnterior);
            this.Controls.Add(this.lblMensaje);
            this.Controls.Add(this.lblGrupo);
            this.Controls.Add(this.lblNombre);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCuestionarioX";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCuestionarioX_FormClosing);
            this.Load += new System.EventHandler(this.frmCuestionarioX_Load);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
