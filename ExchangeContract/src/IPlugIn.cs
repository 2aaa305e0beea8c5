/// <summary>
///     Contract for the host to register
/// </summary>

namespace ExchangeContract
{
    using System;

    /// <summary>
    /// Signature used by the logError event so handlers get the message text rather than plain
    /// EventArgs.
    /// </summary>
    public delegate void MsgEventHandler(object sender, MsgEventArgs e);

    /// <summary>
    /// Implemented by each plug-in; the host passes itself in so the plug-in can call back and
    /// subscribe to its events.
    /// </summary>
    public interface IPlugIn
    {
        /// <summary>
        /// Register host methods.
        /// </summary>
        bool RegisterHost(IHost host);
    }

    /// <summary>
    /// Implemented by the host tool. Methods returning bool or ExErrorCode report failure through
    /// the result, so callers must check it before using any out value.
    /// </summary>
    public interface IHost
    {
        /// <summary>
        /// Get the hash value of the current SafeParameterContainer from the registered host
        /// </summary>
        /// <param name="hashValue">hash value of the SafeParameterContainer</param>
        /// <returns>true if successful, false when parameter not set</returns>
        bool GetHashOfCurrentSafeParameterContainer(out string hashValue);

        /// <summary>
        /// Pass SPC file to host whenever it has arrived
        /// This is one way how the message can be passed on, the other is event raising
        /// </summary>
        bool UploadCurrentSafeParameterContainer(string fileName);

        /// <summary>
        /// Get XML protocol descriptor and SPC (configuration)
        /// </summary>
        /// <param name="deviceDescription">XML data string of the current device selected in iMCSafetyAssist</param>
        /// <param name="safeParameterContainer">formatted file content of cfg file</param>
        /// <returns>true if successfull</returns>
        bool GetWorkingViewConfiguration(out string deviceDescription, out string safeParameterContainer);

        /// <summary>
        /// Query the PluginAxis
        /// This is tested at the beginning of the connection
        /// </summary>
        int GetCurrentAxisNumber();

        /// <summary>
        /// Get the serial number from the drive currently connected
        /// </summary>
        /// <returns>string with serial number</returns>
        string GetCurrentSerialNumber();

        /// <summary>
        /// Download function that is invoked by an external host, i.e. iMCSafetyAssist 
        /// </summary>
        /// <returns>if SPF was sent with no error</returns>
        ExErrorCode SendSafeParameterContainer(byte[] au8SafeParameterContainer, out byte[] au8MirroredCRC);

        /// <summary>
        /// Upload Function that is invoked by an external host, i.e. iMCSafetyAssist
        /// </summary>
        /// <param name="Axis">Axis Number that should be read back</param>
        /// <param name="Container">Binary data if successful</param>
        /// <returns>ExErrorCode.eOk if succesfull, or relevant error code in other case</returns>
        ExErrorCode ReadFile(UInt32 Axis, out byte[] Container);
       
        /// <summary>
        /// Software acknowledgment fuction for download
        /// Called after succesful validation of mirrored crc and binary container consistency
        /// </summary>
        void StartDownloadRequest();

        /// <summary>
        /// Software acknowledgment fuction for upload
        /// Called after succesfull upload of container from external host
        /// </summary>
        void StartUploadRequest();

        /// <summary>
        /// Raise error message via an event
        /// </summary>
        void LogErrorMessage(string strError);

        /// <summary>
        /// Raised by the host when StartDownloadRequest acknowledges a download, so plug-ins can
        /// react through either the call or this event.
        /// </summary>
        event EventHandler StartDownload;
        /// <summary>
        /// Raised by the host when StartUploadRequest acknowledges an upload; subscribers receive
        /// no payload beyond the sender.
        /// </summary>
        event EventHandler StartUpload;
        /// <summary>
        /// Carries the text passed to LogErrorMessage in MsgEventArgs; the lower-case name is part
        /// of the contract and renaming it breaks every subscriber.
        /// </summary>
        event MsgEventHandler logError;
    }

    /// <summary>
    /// The suppression keeps the EventArgs-derived name despite the naming rule; the class is meant
    /// to be used as an event argument.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix", Justification = "Custom EventArgs class")]
    public class MsgEventArgs : EventArgs
    {
        /// <summary>
        /// The message is the only payload, so the constructor takes it directly.
        /// </summary>
        public MsgEventArgs(string strMsg)
        {
            // The message is stored as given, so a null string reaches event handlers unchanged.
            m_Message = strMsg;
        }
        // Message String for Logging
        public string m_Message { get; set; }
    }

    /// <summary>
    /// Error Codes for Exchange Interface 
    /// </summary>
    public enum ExErrorCode
    {
        /// <summary>
        /// Everything is ok
        /// </summary>
        eOK = 0,
        /// <summary>
        /// Parameters are not passed correcly
        /// </summary>
        eInvalidParam = 1,
        /// <summary>
        /// axis from plugin register does not match parameter axis
        /// </summary>
        eAxisMismatch = 2,
        /// <summary>
        /// Host has not been registered
        /// </summary>
        eNotConnected = 3,
        /// <summary>
        /// Connection timeout, i.e. no answer recevied from host
        /// </summary>
        eTimeout = 4,
        /// <summary>
        /// SPF send has failed
        /// </summary>
        eSendAbort = 5,
        /// <summary>
        /// SPF receive has failed
        /// </summary>
        eReceiveAbort = 6,
        /// <summary>
        /// Exception caught during execution
        /// </summary>
        eExceptionCaught = 7,
        /// <summary>
        /// Null pointer exception
        /// </summary>
        eNullPointer = 8
    }
}
