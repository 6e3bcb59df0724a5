/*
 * Exception for failed API calls whose Message comes from the response when possible: a transport
 * error text when the body is empty, or else the message and errorCode of the first object in a
 * JSON error array, shown as "code - message".
 */
using RestSharp;
using System;

namespace EvlaLio.Exceptions
{
    internal class NorreTecApiException : Exception
    {
        private class ErrorMessage
        {
            public string Message { get; set; }
            public string ErrorCode { get; set; }
            /// <summary>
            /// Example: ErrorCode "E12" and Message "Bad input" give "E12 - Bad input"; a missing
            /// code gives " - Bad input".
            /// </summary>
            public override string ToString()
            {
                return string.Format("{0} - {1}", ErrorCode, Message);
            }
        }

        private readonly ErrorMessage _errorMessage;

        public NorreTecApiException(string message) : base(message)
        {

        }

        /// <summary>
        /// Calls the parameterless base constructor, so when nothing is parsed Message falls back
        /// to the default exception text.
        /// </summary>
        public NorreTecApiException(IRestResponse response)
        {
            // A non-empty body takes precedence over a transport error, and an empty body without
            // an error also goes to parsing.
            if (string.IsNullOrEmpty(response.Content) && response.ErrorException != null)
            {
                _errorMessage = new ErrorMessage { Message = response.ErrorException.Message };
            }
            else
            {
                // The message stays the base one when the body is not a JSON array (empty, an
                // object or a page), the array is empty or its first item is not an object.
                object body;
                SimpleJson.TryDeserializeObject(response.Content, out body);
                JsonArray errors = body as JsonArray;

                if (errors != null && errors.Count > 0 && errors[0] is JsonObject)
                {
                    JsonObject error = (JsonObject)errors[0];
                    _errorMessage = new ErrorMessage();

                    if (error.ContainsKey("message"))
                    {
                        _errorMessage.Message = error["message"].ToString();
                    }

                    if (error.ContainsKey("errorCode"))
                    {
                        _errorMessage.ErrorCode = error["errorCode"].ToString();
                    }
                }
            }
        }

        public override string Message
        {
            get
            {
                if (_errorMessage != null)
                {
                    return _errorMessage.ToString();
                }

                return base.Message;
            }
        }
    }
}
