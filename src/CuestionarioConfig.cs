/*
 * Plain settings object, one per area, filled in by frmPrincipal and passed to each questionnaire
 * form's constructor.
 */
namespace IOPU
{
    public class CuestionarioConfig
    {
        public string NombreCuestionario { get; set; }
        public string ArchivoPreguntas { get; set; }
        public int TotalGrupos { get; set; }
        public int PrioridadMaxima { get; set; }
        public string TituloPantalla { get; set; }

        public string prefijoRespaldo { get; set; }
    }
}
