/*
 * Base for results that report failure through an exception or a message; IsOK is true only when
 * both are absent.
 */
using System;

namespace FenviVex.Models
{
    public class BaseDto
    {
        public Exception Error { get; set; }
        private string _errorMessage;
        public string ErrorMessage
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(_errorMessage))
                {
                    // A stored value wrapped in double quotes reads back without them, for example
                    // "Not found" in quotes becomes Not found; blank or whitespace-only text reads
                    // as null.
                    return _errorMessage.Trim('"');
                }
                return null;
            }
            set
            {
                _errorMessage = value;
            }
        }

        public bool IsOK
        {
            get
            {
                return this.Error == null && this.ErrorMessage == null;
            }
        }
    }
}
