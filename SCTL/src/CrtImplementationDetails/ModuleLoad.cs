/*
 * Defines the exceptions raised when a native C++ module fails to load. All three types are
 * serializable, so each has the protected constructor that serialization uses to rebuild it.
 * ModuleLoadExceptionHandlerException holds two failures: the primary one as InnerException and a
 * second one in NestedException. It writes NestedException into serialized data and reads it back
 * under the same key. Its ToString prints both as separate marked sections.
 */
using System;
using SCTL;

namespace CrtImplementationDetails
{
	/// <summary>
	/// Shadows System.Exception inside this namespace, so an unqualified Exception here refers to
	/// this class; the other types therefore write System.Exception in full.
	/// </summary>
	[Serializable()]
	class Exception : System.Exception
	{
		/// <summary>
		/// Serialization calls this constructor to rebuild the exception from stored data; a
		/// serializable exception type needs it.
		/// </summary>
		protected Exception(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		public Exception(String message, System.Exception innerException) : base(message, innerException)
		{
		}

		public Exception(String message)
			: base(message)
		{
		}
	}

	[Serializable()]
	class ModuleLoadException : System.Exception
	{
		public const String Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

		protected ModuleLoadException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		public ModuleLoadException(String message, System.Exception innerException) : base(message, innerException)
		{
		}

		public ModuleLoadException(String message)
			: base(message)
		{
		}
	}

	[Serializable()]
	class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		/// <summary>
		/// Placeholders in order: {0} the runtime type, {1} Message, {2} the primary (inner)
		/// exception text, {3} the nested exception text.
		/// </summary>
		private const String formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";

		private System.Exception _NestedException;
		/// <summary>
		/// Reads NestedException back under the key that GetObjectData stores it with, so the two
		/// key strings must stay identical.
		/// </summary>
		protected ModuleLoadExceptionHandlerException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
			this.NestedException = (System.Exception)info.GetValue("NestedException", typeof(System.Exception));
		}

		public ModuleLoadExceptionHandlerException(String message, System.Exception innerException, System.Exception nestedException) : base(message, innerException)
		{
			this.NestedException = nestedException;
		}
		

		public System.Exception NestedException
		{
			get { return this._NestedException; }
			set { this._NestedException = value; }
		}

		public override string ToString()
		{
			// A missing inner or nested exception becomes an empty string, so ToString still
			// prints both marked sections, just with no text between the markers.
			string innerExceptionInfo = InnerException != null ? InnerException.ToString() : String.Empty;
			string nestedExceptionInfo = NestedException != null ? NestedException.ToString() : String.Empty;
			return String.Format(formatString, this.GetType(), Message != null ? Message : String.Empty, innerExceptionInfo != null ? innerExceptionInfo : String.Empty, nestedExceptionInfo != null ? nestedExceptionInfo : String.Empty);
		}

		/// <summary>
		/// Saves the base exception state first and then adds NestedException, which the protected
		/// constructor reads back.
		/// </summary>
		[System.Security.SecurityCritical]
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("NestedException", NestedException, typeof(System.Exception));
		}
	}

}
