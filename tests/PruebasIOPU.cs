/*
 * Drives the real forms through xUnit: each test gets its own temporary backup folder, takes an
 * area's configuration from frmPrincipal, and answers by setting combo indexes and clicking
 * buttons. The tests cover the question files, validation of a group, the ranking of results,
 * saving and restoring answers, rejecting a mismatched backup, and the main window's marks for
 * areas that have a backup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The forms share Globales and one display.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IOPU.Tests
{
    public class PruebasIOPU : IDisposable
    {
        public PruebasIOPU()
        {
            // xUnit builds a new instance for each test, so every test writes to its own empty
            // temporary folder, which Dispose deletes.
            Globales.carpetaRespaldo = Path.Combine(Path.GetTempPath(), "IOPU_" + Guid.NewGuid().ToString("N"));
        }

        public void Dispose()
        {
            if (Directory.Exists(Globales.carpetaRespaldo))
                Directory.Delete(Globales.carpetaRespaldo, true);
        }

        /// <summary>
        /// The configuration that frmPrincipal builds for the area.
        /// </summary>
        static CuestionarioConfig Configuracion(string area)
        {
            // Reads the private configuraciones dictionary by reflection; the window is disposed
            // at once, but the returned configuration is still used.
            using (var principal = new frmPrincipal())
                return ((Dictionary<string, CuestionarioConfig>)typeof(frmPrincipal)
                    .GetField("configuraciones", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(principal))[area];
        }

        static string RutaPreguntas(CuestionarioConfig config) =>
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, config.ArchivoPreguntas);

        /// <summary>
        /// Searches nested controls too, and throws when nothing has the name; the cboPrioridad
        /// rows exist only after Show has raised Load.
        /// </summary>
        static T Control<T>(Form form, string nombre) where T : Control => (T)form.Controls.Find(nombre, true)[0];

        /// <summary>
        /// prioridad gives each statement's combo index: 0 leaves it blank, k gives priority k.
        /// </summary>
        static void Contestar(Form frm, int afirmaciones, Func<int, int> prioridad)
        {
            for (int f = 0; f < afirmaciones; f++)
                Control<ComboBox>(frm, "cboPrioridad" + f).SelectedIndex = prioridad(f);
        }

        static void Clic(Form frm, string boton) => Control<Button>(frm, boton).PerformClick();

        [Fact]
        public void LaVentanaPrincipalMarcaSoloLasAreasConRespaldoDelUsuario()
        {
            Globales.AsegurarCarpetaRespaldo();
            File.WriteAllText(Path.Combine(Globales.carpetaRespaldo, "Fm_Respaldo_" + Globales.NombreUsuario + ".txt"), "");
            // The user's name is preceded by extra text, so this must not count as a B backup;
            // both files are empty, so the mark rests on the file name alone.
            File.WriteAllText(Path.Combine(Globales.carpetaRespaldo, "B_Respaldo_otro" + Globales.NombreUsuario + ".txt"), "");
            using (var frm = new frmPrincipal())
            {
                frm.Show();
                Assert.True(Control<PictureBox>(frm, "pbFm").Visible);
                foreach (var marca in new[] { "pbB", "pbQ", "pbA", "pbS", "pbH" })
                    Assert.False(Control<PictureBox>(frm, marca).Visible);
            }
        }

        [Fact]
        public void ContestarTodosLosGruposOrdenaLasSubcategoriasPorPreferencia()
        {
            var config = Configuracion("S");
            var preguntas = frmCuestionarioX.LeerPreguntas(config, RutaPreguntas(config));
            // The reverse of Categoria's order: its last subcategory is liked most.
            var orden = Categoria.ObtenerPorCategoriaPrincipal("S").Select(c => c.CodigoSubcategoria).Reverse().ToList();
            using (var frm = new frmCuestionarioX(config))
            {
                frm.Show();
                for (int g = 0; g < config.TotalGrupos; g++)
                {
                    // Priority is one plus the position in orden, so each group uses each number
                    // once, and Categoria's last subcategory always gets 1, giving it the lowest
                    // sum, TotalGrupos.
                    Contestar(frm, config.PrioridadMaxima, f => orden.IndexOf(preguntas[g][f].Codigo) + 1);
                    // On the last group this click is Terminar and fills the results.
                    Clic(frm, "btnSiguiente");
                }
                var resultados = Control<ListBox>(frm, "lstResultados").Items.Cast<string>().ToList();
                Assert.Equal(orden.Count, resultados.Count);
                for (int i = 0; i < orden.Count; i++)
                    Assert.Contains($"{orden[i]}: {Categoria.ObtenerPorCodigos("S", orden[i]).Descripcion}", resultados[i]);
            }
        }

        [Fact]
        public void UnGrupoConPrioridadRepetidaOFaltanteNoAvanza()
        {
            var config = Configuracion("Q");
            using (var frm = new frmCuestionarioX(config))
            {
                frm.Show();
                // Statements 1 and 2 both get 2, so validation stops at statement 2 with the
                // repeat.
                Contestar(frm, config.PrioridadMaxima, f => f == 0 ? 2 : f + 1);
                Clic(frm, "btnSiguiente");
                Assert.Contains("repetida", Control<Label>(frm, "lblMensaje").Text);
                Assert.StartsWith("Grupo 1 ", Control<Label>(frm, "lblGrupo").Text);

                // Index 0 leaves statement 1 blank; all other combos are set again.
                Contestar(frm, config.PrioridadMaxima, f => f == 0 ? 0 : f + 1);
                Clic(frm, "btnSiguiente");
                Assert.Contains("Falta", Control<Label>(frm, "lblMensaje").Text);
                Assert.StartsWith("Grupo 1 ", Control<Label>(frm, "lblGrupo").Text);

                // Priorities 1 to n in order pass.
                Contestar(frm, config.PrioridadMaxima, f => f + 1);
                Clic(frm, "btnSiguiente");
                Assert.StartsWith("Grupo 2 ", Control<Label>(frm, "lblGrupo").Text);
            }
        }

        [Fact]
        public void CadaArchivoDePreguntasTieneSusGruposYAfirmaciones()
        {
            foreach (var area in new[] { "Fm", "B", "Q", "A", "S", "H" })
            {
                var config = Configuracion(area);
                var preguntas = frmCuestionarioX.LeerPreguntas(config, RutaPreguntas(config));
                Assert.Equal(config.TotalGrupos, preguntas.Length);
                Assert.All(preguntas, grupo => Assert.Equal(config.PrioridadMaxima, grupo.Length));
                // LeerPreguntas already checks the counts; this catches lines with no text after
                // '|'.
                Assert.All(preguntas.SelectMany(grupo => grupo), p => Assert.NotEqual("", p.Texto));
            }
        }

        [Fact]
        public void UnArchivoDePreguntasMalFormadoSeReporta()
        {
            var config = Configuracion("S");
            var lineas = File.ReadAllLines(RutaPreguntas(config));
            var ruta = Path.Combine(Path.GetTempPath(), "IOPU_" + Guid.NewGuid().ToString("N") + ".txt");
            try
            {
                // One statement short, so the count check fails.
                File.WriteAllLines(ruta, lineas.Skip(1));
                Assert.Throws<InvalidDataException>(() => frmCuestionarioX.LeerPreguntas(config, ruta));
                // The first group then names one subcategory twice and another not at all.
                lineas[0] = lineas[1];
                File.WriteAllLines(ruta, lineas);
                // The count is now right, so the subcategory check fails, and its message names
                // group 1.
                Assert.Contains("grupo 1 ", Assert.Throws<InvalidDataException>(() => frmCuestionarioX.LeerPreguntas(config, ruta)).Message);
            }
            finally
            {
                // The file lies outside the backup folder, so Dispose would not remove it.
                File.Delete(ruta);
            }
        }

        [Fact]
        public void LasRespuestasVuelvenEnOtraVentanaYLaPrincipalMarcaElArea()
        {
            var config = Configuracion("Q");
            using (var frm = new frmCuestionarioX(config))
            {
                frm.Show();
                Contestar(frm, config.PrioridadMaxima, f => f + 1);
                // Passing group 1 saves the backup.
                Clic(frm, "btnSiguiente");
                Contestar(frm, config.PrioridadMaxima, f => f == 0 ? 3 : 0);
                // Group 2 keeps only its first priority, 3; closing saves it because a priority is
                // non-zero.
                frm.Close();
            }
            using (var frm = new frmCuestionarioX(config))
            {
                frm.Show();
                // The new form skips the complete group 1 and reopens the half-done group 2 with
                // its saved values.
                Assert.StartsWith("Grupo 2 ", Control<Label>(frm, "lblGrupo").Text);
                Assert.Equal(3, Control<ComboBox>(frm, "cboPrioridad0").SelectedIndex);
                Assert.Equal(0, Control<ComboBox>(frm, "cboPrioridad1").SelectedIndex);
                Clic(frm, "btnAnterior");
                for (int f = 0; f < config.PrioridadMaxima; f++)
                    Assert.Equal(f + 1, Control<ComboBox>(frm, "cboPrioridad" + f).SelectedIndex);
            }
            using (var principal = new frmPrincipal())
            {
                principal.Show();
                // The backup written above makes the main window mark Q but not B.
                Assert.True(Control<PictureBox>(principal, "pbQ").Visible);
                Assert.False(Control<PictureBox>(principal, "pbB").Visible);
            }
        }

        [Fact]
        public void UnRespaldoQueNoCorrespondeSeReportaYSeEmpiezaVacio()
        {
            var config = Configuracion("Q");
            Globales.AsegurarCarpetaRespaldo();
            var ruta = Path.Combine(Globales.carpetaRespaldo, "Q_Respaldo_" + Globales.NombreUsuario + ".txt");
            // Too few groups, then a priority beyond PrioridadMaxima.
            foreach (var contenido in new[] { "1,2,3,4,5,6,7", string.Concat(Enumerable.Repeat("1,2,3,4,5,6,8\n", 10)) })
            {
                File.WriteAllText(ruta, contenido);
                using (var frm = new frmCuestionarioX(config))
                {
                    frm.Show();
                    Assert.Contains("respaldo", Control<Label>(frm, "lblMensaje").Text);
                    Assert.StartsWith("Grupo 1 ", Control<Label>(frm, "lblGrupo").Text);
                    Assert.Equal(0, Control<ComboBox>(frm, "cboPrioridad0").SelectedIndex);
                }
            }
        }
    }
}
