/*
 * Models one hymn as a sqlite-net row holding a number, a reference tag, French and English
 * titles, lyrics and authors, a liked flag, and audio and image links. Read-only display
 * properties derive a zero-padded number and fallback titles from those columns, with the padding
 * width taken from one static field shared by every hymn. GetHymns builds six built-in hymns with
 * their Ids set, some lacking English text, authors or audio. No change notification is raised, so
 * bindings don't see later edits to a hymn on their own.
 */
using SQLite;

namespace MINOVO.Models
{
    /// <summary>
    /// One hymn of the "Hymns" table of the packaged database.
    /// </summary>
    public class Hymns
    {
        /// <summary>
        /// Digit count that NumFormatted pads to; ToggleSort sets it from the largest Num.
        /// </summary>
        public static int NumLength;

        /// <summary>
        /// sqlite-net makes Id the key and assigns it on insert; HymnDataBase.SaveHymnAsync treats
        /// Id 0 as a new hymn to insert and any other Id as an update.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int Num { get; set; }
        public string TitleFR { get; set; }
        public string TitleEN { get; set; }
        public string LyricsFR { get; set; }
        public string LyricsEN { get; set; }
        public string AuthorFr { get; set; }
        public string AuthorEn { get; set; }
        /// <summary>
        /// The built-in hymns use the Reference tags "RMS", "CV" and "Autre".
        /// </summary>
        public string Reference { get; set; }
        public bool Liked { get; set; }
        /// <summary>
        /// Audio links may be null; among the built-in hymns only Num 120 has them, given as file
        /// names such as "rms120_fr.mp3".
        /// </summary>
        public string AudioLinkFr { get; set; }
        public string AudioLinkEn { get; set; }
        public string ImageUrl { get; set; }

        /// <summary>
        /// Pads with leading zeros up to NumLength digits: with NumLength 3, Num 7 gives "007" and
        /// Num 112 gives "112"; a longer number is never cut, and at the default 0 the number shows
        /// unpadded.
        /// </summary>
        public string NumFormatted => Num.ToString().PadLeft(NumLength, '0');
        /// <summary>
        /// The fallback texts are fixed, French for the French title and English for the English
        /// one, whatever the app's language; hymn Num 3 has no English title, so its DisplayTitleEN
        /// is "Unknown title".
        /// </summary>
        public string DisplayTitleFR => string.IsNullOrWhiteSpace(TitleFR) ? "Titre inconnu" : TitleFR;
        public string DisplayTitleEN => string.IsNullOrWhiteSpace(TitleEN) ? "Unknown title" : TitleEN;

        /// <summary>
        /// The built-in hymns: the same sample hymns as the packaged database.
        /// </summary>
        public static List<Hymns> GetHymns()
        {
            // Builds a new list of new objects on each call, so changes made to one result don't
            // reach the next.
            return new List<Hymns>
            {
                new Hymns
                {
                    // Ids are set, so HymnDataBase.SaveHymnAsync treats these hymns as updates,
                    // and SaveHymnsAsync replaces any stored rows with the same Ids.
                    Id = 1, Num = 3, Reference = "RMS",
                    TitleFR = "Ô Dieu fidèle",
                    LyricsFR = "1. Ô Dieu fidèle, ta parole est vraie,\nTu tiens tes promesses, tu donnes la paix.\n2. Chaque matin ta grâce est nouvelle,\nNous te chantons, ô Dieu fidèle.",
                },
                new Hymns
                {
                    Id = 2, Num = 7, Reference = "CV",
                    TitleFR = "Viens, Esprit Saint", TitleEN = "Come, Holy Spirit",
                    LyricsFR = "1. Viens, Esprit Saint, remplis nos cœurs,\nAllume en nous ta flamme.\n2. Viens, Esprit Saint, consolateur,\nRenouvelle nos âmes.",
                    LyricsEN = "1. Come, Holy Spirit, fill our hearts,\nKindle in us Your flame.\n2. Come, Holy Spirit, comforter,\nRenew us in Your name.",
                    AuthorFr = "Chœur de l'exemple", AuthorEn = "Sample choir",
                },
                new Hymns
                {
                    Id = 3, Num = 12, Reference = "CV",
                    TitleFR = "À toi la louange", TitleEN = "To You be the praise",
                    LyricsFR = "1. À toi la louange, Seigneur de bonté,\nTa main nous relève, ton nom est chanté.\n2. Dans la nuit profonde, tu es la clarté,\nTon amour nous garde pour l'éternité.",
                    LyricsEN = "1. To You be the praise, O Lord of all grace,\nYou lift us again, we sing of Your name.\n2. In deepest of night You are shining light,\nYour love keeps us safe forever in sight.",
                    AuthorFr = "Chœur de l'exemple", AuthorEn = "Sample choir",
                },
                new Hymns
                {
                    Id = 4, Num = 45, Reference = "Autre",
                    TitleFR = "Louange à l'Éternel", TitleEN = "Praise the Eternal",
                    LyricsFR = "1. Louange à l'Éternel, peuples de la terre,\nChantez sa puissance et sa lumière.\n2. Il règne à jamais, son trône est sûr,\nSon nom est saint, son amour est pur.",
                    LyricsEN = "1. Praise the Eternal, all people on earth,\nSing of His power and His great worth.\n2. He reigns forever, His throne stands sure,\nHoly His name and His love is pure.",
                },
                new Hymns
                {
                    Id = 5, Num = 112, Reference = "CV", Liked = true,
                    TitleFR = "Jésus, mon berger", TitleEN = "Jesus, my shepherd",
                    LyricsFR = "1. Jésus, mon berger, me conduit au repos,\nPrès des eaux paisibles il garde son troupeau.\n2. Sa voix me rassure quand vient le danger,\nJe marche sans crainte avec mon berger.",
                    LyricsEN = "1. Jesus, my shepherd, leads me to my rest,\nBeside the still waters His flock is blessed.\n2. His voice gives me courage when danger is near,\nI walk with my shepherd and know no fear.",
                    AuthorFr = "Chœur de l'exemple", AuthorEn = "Sample choir",
                },
                new Hymns
                {
                    Id = 6, Num = 120, Reference = "RMS",
                    TitleFR = "Rendons grâce", TitleEN = "Let us give thanks",
                    LyricsFR = "1. Rendons grâce au Seigneur, car il est bon,\nSon amour demeure, bénissons son nom.\n2. Servons-le ensemble d'un cœur joyeux,\nRendons ministère au Roi glorieux.",
                    LyricsEN = "1. Let us give thanks to the Lord, for He is good,\nHis love endures, let us praise Him as we should.\n2. Let us serve Him together with joyful hearts,\nRender ministry to the King with all our parts.",
                    AuthorFr = "Chœur de l'exemple", AuthorEn = "Sample choir",
                    AudioLinkFr = "rms120_fr.mp3", AudioLinkEn = "rms120_en.mp3",
                },
            };
        }
    }
}
