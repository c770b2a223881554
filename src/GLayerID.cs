/*
 * Groups named layer identifier strings as constants on a struct, so code refers to them by name
 * instead of retyping the text. The struct has no instance fields, and every member is a const
 * read through the type name, such as GLayerID.Geotagged_Wikipedia_articles_English.
 */
namespace Subgurim.Controles
{
    public struct GLayerID
    {
        /// <summary>
        /// C# copies consts into the compiled code of each caller, so a changed string takes effect
        /// only after every referencing assembly is rebuilt.
        /// </summary>
        public const string All_photos_from_panoramio_com = "com.panoramio.all";
        /// <summary>
        /// Each Wikipedia identifier is the org.wikipedia. prefix followed by a two-letter code
        /// matching the language in the constant's name.
        /// </summary>
        public const string Geotagged_Wikipedia_articles_Arabic = "org.wikipedia.ar";
        public const string Geotagged_Wikipedia_articles_Bulgarian = "org.wikipedia.bg";
        public const string Geotagged_Wikipedia_articles_Catalan = "org.wikipedia.ca";
        public const string Geotagged_Wikipedia_articles_Czech = "org.wikipedia.cs";
        public const string Geotagged_Wikipedia_articles_Danish = "org.wikipedia.da";
        public const string Geotagged_Wikipedia_articles_German = "org.wikipedia.de";
        public const string Geotagged_Wikipedia_articles_Greek = "org.wikipedia.el";
        public const string Geotagged_Wikipedia_articles_English = "org.wikipedia.en";
        public const string Geotagged_Wikipedia_articles_Spanish = "org.wikipedia.es";
        public const string Geotagged_Wikipedia_articles_Basque = "org.wikipedia.eu";
        public const string Geotagged_Wikipedia_articles_Finnish = "org.wikipedia.fi";
        public const string Geotagged_Wikipedia_articles_French = "org.wikipedia.fr";
        public const string Geotagged_Wikipedia_articles_Galician = "org.wikipedia.gl";
        public const string Geotagged_Wikipedia_articles_Hebrew = "org.wikipedia.he";
        public const string Geotagged_Wikipedia_articles_Croatian = "org.wikipedia.hr";
        public const string Geotagged_Wikipedia_articles_Hungarian = "org.wikipedia.hu";
        public const string Geotagged_Wikipedia_articles_Indonesian = "org.wikipedia.id";
        public const string Geotagged_Wikipedia_articles_Italian = "org.wikipedia.it";
        public const string Geotagged_Wikipedia_articles_Japanese = "org.wikipedia.ja";
        public const string Geotagged_Wikipedia_articles_Lithuanian = "org.wikipedia.lt";
        public const string Geotagged_Wikipedia_articles_Latvian = "org.wikipedia.lv";
        public const string Geotagged_Wikipedia_articles_Dutch = "org.wikipedia.nl";
        /// <summary>
        /// The two Norwegian entries differ only in their code: Nynorsk uses nn and Bokmal uses no,
        /// so choose by constant name rather than by guessing the suffix.
        /// </summary>
        public const string Geotagged_Wikipedia_articles_Norwegian_Nynorsk = "org.wikipedia.nn";
        public const string Geotagged_Wikipedia_articles_Norwegian_Bokmal = "org.wikipedia.no";
        public const string Geotagged_Wikipedia_articles_Polish = "org.wikipedia.pl";
        public const string Geotagged_Wikipedia_articles_Portuguese = "org.wikipedia.pt";
        public const string Geotagged_Wikipedia_articles_Russian = "org.wikipedia.ru";
        public const string Geotagged_Wikipedia_articles_Slovak = "org.wikipedia.sk";
        public const string Geotagged_Wikipedia_articles_Slovenian = "org.wikipedia.sl";
        public const string Geotagged_Wikipedia_articles_Swedish = "org.wikipedia.sv";
        public const string Geotagged_Wikipedia_articles_Thai = "org.wikipedia.th";
        public const string Geotagged_Wikipedia_articles_Turkish = "org.wikipedia.tr";
        /// <summary>
        /// The codes follow the language rather than a country: Ukrainian is uk and Greek is el.
        /// </summary>
        public const string Geotagged_Wikipedia_articles_Ukrainian = "org.wikipedia.uk";
        public const string Geotagged_Wikipedia_articles_Vietnamese = "org.wikipedia.vi";
    }
}
