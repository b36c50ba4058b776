namespace Mediachase.Alert.Service
{
    #region Using Directives

    using System;
    using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// Exception thrown by email alert processing.
    /// </summary>
    [Serializable]
    public class EmailAlertException : Exception
    {
        #region .ctor

        ///<summary>
        ///Initializes a new instance of the Mediachase.Alert.Service.EmailAlertException class.
        ///</summary>
        public EmailAlertException()
            : base()
        {
        }

        ///<summary>
        ///Initializes a new instance of the Mediachase.Alert.Service.EmailAlertException class with a specified error message.
        ///</summary>
        ///<param name="message">The message that describes the error.</param>
        public EmailAlertException(string message)
            : base(message)
        {
        }

        ///<summary>
        ///Initializes a new instance of the Mediachase.Alert.Service.EmailAlertException class with a specified error message and a reference to the inner exception that is the cause of this exception.
        ///</summary>
        ///<param name="message">The error message that explains the reason for the exception.</param>
        ///<param name="innerException">The exception that is the cause of the current exception. If the innerException parameter is not a null reference, the current exception is raised in a catch block that handles the inner exception.</param>
        public EmailAlertException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        ///<summary>
        ///Initializes a new instance of the Mediachase.Alert.Service.EmailAlertException class with serialized data.
        ///</summary>
        ///<param name="info">The object that holds the serialized object data.</param>
        ///<param name="context">The contextual information about the source or destination.</param>
        protected EmailAlertException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }
}
