using System;

namespace PDFSnSBizRules
{
    /// <summary>
    /// Common base for every settings error, so one catch of this type handles all five kinds; the
    /// subclasses add no members and differ only in type.
    /// </summary>
    public class ConvertUtilsException : Exception
    {
        // Parameterless constructor.
        public ConvertUtilsException() { }

        // Constructor that takes a message.
        public ConvertUtilsException(string message)
            : base(message) { }

        // Constructor that takes a message and a reference to the inner
        // exception that is the cause of this exception.
        public ConvertUtilsException(string message, Exception inner)
            : base(message, inner) { }
    }

    /// <summary>
    /// Thrown for problems in the file settings; catching ConvertUtilsException also catches it, so
    /// a handler that must treat it apart has to come before a catch of the base.
    /// </summary>
    public class FileSettingsException : ConvertUtilsException
    {
        // Parameterless constructor.
        public FileSettingsException() { }

        // Constructor that takes a message.
        public FileSettingsException(string message)
            : base(message) { }

        // Constructor that takes a message and a reference to the inner
        // exception that is the cause of this exception.
        public FileSettingsException(string message, Exception inner)
            : base(message, inner) { }
    }

    /// <summary>
    /// Reports a problem in the connection settings; any inner exception passed in stays reachable
    /// through InnerException.
    /// </summary>
    public class ConnectionSettingsException : ConvertUtilsException
    {
        // Parameterless constructor.
        public ConnectionSettingsException() { }

        // Constructor that takes a message.
        public ConnectionSettingsException(string message)
            : base(message) { }

        // Constructor that takes a message and a reference to the inner
        // exception that is the cause of this exception.
        public ConnectionSettingsException(string message, Exception inner)
            : base(message, inner) { }
    }

    /// <summary>
    /// Covers options that fit none of the other four groups, keeping the base type free for
    /// catching all of them.
    /// </summary>
    public class MiscSettingsException : ConvertUtilsException
    {
        // Parameterless constructor.
        public MiscSettingsException() { }

        // Constructor that takes a message.
        public MiscSettingsException(string message)
            : base(message) { }

        // Constructor that takes a message and a reference to the inner
        // exception that is the cause of this exception.
        public MiscSettingsException(string message, Exception inner)
            : base(message, inner) { }
    }

    /// <summary>
    /// Reports a problem in the sealing settings, kept apart from signing errors so callers can
    /// tell the two steps apart.
    /// </summary>
    public class SealingSettingsException : ConvertUtilsException
    {
        // Parameterless constructor.
        public SealingSettingsException() { }

        // Constructor that takes a message.
        public SealingSettingsException(string message)
            : base(message) { }

        // Constructor that takes a message and a reference to the inner
        // exception that is the cause of this exception.
        public SealingSettingsException(string message, Exception inner)
            : base(message, inner) { }
    }

    /// <summary>
    /// Reports a problem in the signing settings.
    /// </summary>
    public class SigningSettingsException : ConvertUtilsException
    {
        // Parameterless constructor.
        public SigningSettingsException() { }

        // Constructor that takes a message.
        public SigningSettingsException(string message)
            : base(message) { }

        // Constructor that takes a message and a reference to the inner
        // exception that is the cause of this exception.
        public SigningSettingsException(string message, Exception inner)
            : base(message, inner) { }
    }
}
