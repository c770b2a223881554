/*
 * Holds the numeric result code and the request text of an address lookup answer; codeStatus gives
 * the same code as a named enum value.
 */
namespace Subgurim.Controles
{
    /// <summary>
    /// Summary description for GeoCodeStatus.
    /// </summary>
    public class GeoCodeStatus
    {
        public enum CodeEnum
        {
            Success = 200,
            BadRequest = 400,
            ServerError = 500,

            MissignQuery = 601,
            UnknownAddress = 602,
            UnavailableAddress = 603,
            UnknownAddressDirections = 604,

            BadKey = 610,
            TooManyQueries = 620,

            UnknownError = 666
        }

        private int _code;
        public int code
        {
            get { return this._code; }
            set { this._code = value; }
        }

        private string _request;
        public string request
        {
            get { return this._request; }
            set { this._request = value; }
        }

        public CodeEnum codeStatus
        {
            // This is a plain cast: a code missing from CodeEnum, such as 0 on a fresh object,
            // yields an unnamed enum value rather than an exception.
            get { return (CodeEnum) code; }
        }
    }
}
