namespace TelleZa.QUAVETIA.MMG.Facade
{
	/// <summary>
	/// Values are set explicitly, so reordering or adding members never changes an existing code.
	/// </summary>
	public enum MMGServiceErrorType
	{
		/// <summary>
		/// Zero means success and is also this enum's default value.
		/// </summary>
		NoError = 0,

		/// <summary>
		/// Parametri mancanti (inserire quelli obbligatori)
		/// </summary>
		MissingMessageParameters = 300,

		/// <summary>
		/// Errore di inserimento sul buffer del messaggio
		/// </summary>
		AddMessageToBufferError = 402,

		/// <summary>
		/// Errore nei parametri di definizione del servizio applicativo
		/// </summary>
		MissingQuavetiaServiceParameters = 501,

		/// <summary>
		/// Errore SOAP
		/// </summary>
		SOAPError = 509,

		/// <summary>
		/// Errore generico non gestito
		/// </summary>
		HandleError = 999,
	}
}
