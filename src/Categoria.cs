/*
 * Holds a fixed catalog of subcategories and two lookups over it. Each record pairs a main code
 * with a subcategory code and carries a description. Every lookup calls ObtenerTodasLasCategorias,
 * which builds a fresh list each time, so there is no shared state and callers may change what
 * they get back without affecting later calls. Subcategory codes repeat across main codes, for
 * example "P" under Fm, B, Q and S, and "I" under Fm, Q and H. Only the pair of codes identifies a
 * single record.
 */
using System.Collections.Generic;
using System.Linq;

namespace IOPU
{
    /// <summary>
    /// One catalog entry. Instances are created only inside ObtenerTodasLasCategorias here, but the
    /// setters are public, so a caller may still change a returned object.
    /// </summary>
    public class Categoria
    {
        /// <summary>
        /// Main area code. The catalog uses six values, Fm, B, Q, A, S and H, which are the same
        /// keys frmPrincipal uses for its questionnaire configurations.
        /// </summary>
        public string CodigoPrincipal { get; set; }
        /// <summary>
        /// Subcategory code, unique only within its main code. Lookups compare it with ordinal,
        /// case-sensitive ==, so "Md" does not match "md".
        /// </summary>
        public string CodigoSubcategoria { get; set; }
        public string Descripcion { get; set; }

        /// <summary>
        /// Returns a new list of 47 entries on every call, grouped by main code in the order Fm, B,
        /// Q, A, S, H. The group sizes are Fm 8, B 7, Q 7, A 9, S 6 and H 10. These equal the
        /// PrioridadMaxima values frmPrincipal sets for the same keys. Because nothing is cached,
        /// every lookup pays the cost of rebuilding all 47 objects.
        /// </summary>
        public static List<Categoria> ObtenerTodasLasCategorias()
        {
            // The position of an entry in this initializer is its position in every result.
            // Adding, removing or reordering lines changes the order that
            // ObtenerPorCategoriaPrincipal returns.
            return new List<Categoria>
            {
                // Físico Matemático(Fm)
                new Categoria { CodigoPrincipal = "Fm", CodigoSubcategoria = "P", Descripcion = "Ciencias exactas fundamentales: matemáticas, física e investigación científica pura" },
                new Categoria { CodigoPrincipal = "Fm", CodigoSubcategoria = "A", Descripcion = "Aplicación de principios físico-matemáticos en desarrollo tecnológico y artefactos" },
                new Categoria { CodigoPrincipal = "Fm", CodigoSubcategoria = "N", Descripcion = "Ingenierías aplicadas al estudio y aprovechamiento de recursos naturales y energéticos" },
                new Categoria { CodigoPrincipal = "Fm", CodigoSubcategoria = "I", Descripcion = "Optimización de procesos productivos, sistemas industriales y gestión empresarial" },
                new Categoria { CodigoPrincipal = "Fm", CodigoSubcategoria = "C", Descripcion = "Diseño, planificación y construcción de infraestructuras y espacios arquitectónicos" },
                new Categoria { CodigoPrincipal = "Fm", CodigoSubcategoria = "Md", Descripcion = "Análisis cuantitativo, modelación matemática y gestión de datos estadísticos" },
                new Categoria { CodigoPrincipal = "Fm", CodigoSubcategoria = "Mg", Descripcion = "Medición, cartografía y ciencias geodésicas aplicadas" },
                new Categoria { CodigoPrincipal = "Fm", CodigoSubcategoria = "D", Descripcion = "Diseño conceptual y desarrollo de productos industriales y soluciones innovadoras" },

                // Ciencias Biológicas(B)
                new Categoria { CodigoPrincipal = "B", CodigoSubcategoria = "P", Descripcion = "Investigación fundamental en biología, genética y biotecnología" },
                new Categoria { CodigoPrincipal = "B", CodigoSubcategoria = "Sh", Descripcion = "Ciencias de la salud humana: medicina, enfermería y terapias de rehabilitación" },
                new Categoria { CodigoPrincipal = "B", CodigoSubcategoria = "Sa", Descripcion = "Medicina veterinaria, zootecnia y salud animal" },
                new Categoria { CodigoPrincipal = "B", CodigoSubcategoria = "T", Descripcion = "Agronomía, producción agrícola y manejo de recursos terrestres" },
                new Categoria { CodigoPrincipal = "B", CodigoSubcategoria = "S", Descripcion = "Silvicultura, manejo forestal y tecnología de la madera" },
                new Categoria { CodigoPrincipal = "B", CodigoSubcategoria = "A", Descripcion = "Ecología, gestión ambiental y conservación de ecosistemas" },
                new Categoria { CodigoPrincipal = "B", CodigoSubcategoria = "M", Descripcion = "Biología marina, acuicultura y recursos marítimos" },

                // Ciencias Químicas(Q)
                new Categoria { CodigoPrincipal = "Q", CodigoSubcategoria = "P", Descripcion = "Química fundamental e investigación en nanociencias" },
                new Categoria { CodigoPrincipal = "Q", CodigoSubcategoria = "I", Descripcion = "Ingeniería química inorgánica, procesos industriales y metalurgia" },
                new Categoria { CodigoPrincipal = "Q", CodigoSubcategoria = "Obqa", Descripcion = "Bioquímica aplicada a alimentos, procesos alimentarios y nutrición" },
                new Categoria { CodigoPrincipal = "Q", CodigoSubcategoria = "Obqc", Descripcion = "Química clínica, análisis biológicos y diagnóstico médico" },
                new Categoria { CodigoPrincipal = "Q", CodigoSubcategoria = "Obqf", Descripcion = "Química farmacéutica, desarrollo de medicamentos y farmacología" },
                new Categoria { CodigoPrincipal = "Q", CodigoSubcategoria = "Qag", Descripcion = "Química agrícola, agroindustria y fertilizantes" },
                new Categoria { CodigoPrincipal = "Q", CodigoSubcategoria = "Opi", Descripcion = "Ingeniería petrolera, petroquímica y ciencia de materiales" },

                // Administración (A)
                new Categoria { CodigoPrincipal = "A", CodigoSubcategoria = "Ri", Descripcion = "Sistemas de información, tecnología computacional y gestión de datos" },
                new Categoria { CodigoPrincipal = "A", CodigoSubcategoria = "Rf", Descripcion = "Contaduría, finanzas, economía y gestión económica" },
                new Categoria { CodigoPrincipal = "A", CodigoSubcategoria = "Rh", Descripcion = "Gestión de personal, relaciones industriales y desarrollo organizacional" },
                new Categoria { CodigoPrincipal = "A", CodigoSubcategoria = "Re", Descripcion = "Administración educativa, planeación académica y gestión escolar" },
                new Categoria { CodigoPrincipal = "A", CodigoSubcategoria = "Rt", Descripcion = "Turismo, hotelería, gastronomía y gestión de servicios" },
                new Categoria { CodigoPrincipal = "A", CodigoSubcategoria = "Rp", Descripcion = "Administración pública, políticas gubernamentales y servicio social" },
                new Categoria { CodigoPrincipal = "A", CodigoSubcategoria = "Rc", Descripcion = "Mercadotecnia, logística, comercio y relaciones comerciales" },
                new Categoria { CodigoPrincipal = "A", CodigoSubcategoria = "Ra", Descripcion = "Administración agropecuaria y empresas agrícolas" },
                new Categoria { CodigoPrincipal = "A", CodigoSubcategoria = "Rm", Descripcion = "Gestión de empresas mineras y recursos extractivos" },

                // Ciencias Sociales(S)
                new Categoria { CodigoPrincipal = "S", CodigoSubcategoria = "P", Descripcion = "Estudio de sociedades, culturas y relaciones humanas fundamentales" },
                new Categoria { CodigoPrincipal = "S", CodigoSubcategoria = "Cra", Descripcion = "Trabajo social, asistencia comunitaria y desarrollo social" },
                new Categoria { CodigoPrincipal = "S", CodigoSubcategoria = "Crex", Descripcion = "Psicología, terapia familiar y desarrollo humano integral" },
                new Categoria { CodigoPrincipal = "S", CodigoSubcategoria = "Crl", Descripcion = "Derecho, ciencias políticas y relaciones internacionales" },
                new Categoria { CodigoPrincipal = "S", CodigoSubcategoria = "Cred", Descripcion = "Ciencias de la educación, pedagogía y formación docente" },
                new Categoria { CodigoPrincipal = "S", CodigoSubcategoria = "Cri", Descripcion = "Comunicación humana, relaciones públicas y gestión grupal" },

                // Ciencias Humanas(H)
                new Categoria { CodigoPrincipal = "H", CodigoSubcategoria = "Hm", Descripcion = "Filosofía, teología y reflexión sobre la existencia humana" },
                new Categoria { CodigoPrincipal = "H", CodigoSubcategoria = "Seo", Descripcion = "Artes escénicas, teatro, actuación y expresión oral" },
                new Categoria { CodigoPrincipal = "H", CodigoSubcategoria = "See", Descripcion = "Literatura, lingüística, periodismo y comunicación escrita" },
                new Categoria { CodigoPrincipal = "H", CodigoSubcategoria = "Sep", Descripcion = "Artes visuales, diseño, escultura y expresión plástica" },
                new Categoria { CodigoPrincipal = "H", CodigoSubcategoria = "Sec", Descripcion = "Danza, expresión corporal y arte del movimiento" },
                new Categoria { CodigoPrincipal = "H", CodigoSubcategoria = "Sea", Descripcion = "Música, composición, instrumentación y arte sonoro" },
                new Categoria { CodigoPrincipal = "H", CodigoSubcategoria = "Sc", Descripcion = "Ciencias de la comunicación y medios audiovisuales" },
                new Categoria { CodigoPrincipal = "H", CodigoSubcategoria = "I", Descripcion = "Traducción, interpretación y estudios lingüísticos" },
                new Categoria { CodigoPrincipal = "H", CodigoSubcategoria = "C", Descripcion = "Historia, arqueología, antropología y patrimonio cultural" },
                new Categoria { CodigoPrincipal = "H", CodigoSubcategoria = "Cc", Descripcion = "Biblioteconomía, archivonomía y gestión documental" }
            };
        }

        /// <summary>
        /// Filters a freshly built catalog by exact main code. Where keeps the source order, so "Q"
        /// returns its 7 entries starting with P and ending with Opi. An unknown code, a code in
        /// the wrong case, or null matches nothing and gives an empty list, never null.
        /// </summary>
        public static List<Categoria> ObtenerPorCategoriaPrincipal(string codigoPrincipal)
        {
            return ObtenerTodasLasCategorias().Where(c => c.CodigoPrincipal == codigoPrincipal).ToList();
        }

        /// <summary>
        /// Finds the entry whose two codes both match exactly. Each pair appears once in the
        /// catalog, so "first" is the only match. For a pair that does not exist, such as ("H",
        /// "P") since H has no P, FirstOrDefault returns null, and callers must check for it before
        /// reading Descripcion.
        /// </summary>
        public static Categoria ObtenerPorCodigos(string codigoPrincipal, string codigoSubcategoria)
        {
            return ObtenerTodasLasCategorias().FirstOrDefault(c =>
                c.CodigoPrincipal == codigoPrincipal && c.CodigoSubcategoria == codigoSubcategoria);
        }
    }

}
