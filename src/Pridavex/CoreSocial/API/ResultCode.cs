/// <summary>
/// Result codes in which 200, 201, 300, 401, 403, 404, 409, 422, 500, 502 and 504 reuse HTTP status
/// numbers, while 410 and the 600, 3000 and 7000 ranges have this API's own names. Undefined (0) is
/// the default value, and the members are not declared in numeric order.
/// </summary>
internal enum ResultCode
{
	Undefined = 0,
	Success = 200,
	Created = 201,
	SuccessLast = 299,
	MultipleChoices = 300,
	InvalidServerConnection = 500,
	InvalidServerRequest = 502,
	InvalidServerOperation = 504,
	AuthenticationError = 401,
	RegistrationError = 403,
	NotFound = 404,
	Conflict = 409,
	ParameterAlreadySet = 410,
	IncompatibleParameters = 422,
	RequestCancelled = 601,
	RequestServerUnavailable = 602,
	RequestAlreadyProcessing = 603,
	IntentionTermsAndConditionsCancelled = 604,
	MessageTargetMissing = 605,
	MessageTargetIdentifierInvalid = 606,
	MessageReceiverMissing = 607,
	MessageProviderNotConnected = 608,
	InvalidPaymentCredential = 609,
	IncompatiblePaymentInfo = 610,
	InvalidProductType = 611,
	NoPreviousRange = 3000,
	NoNextRange = 3001,
	OutOfRange = 3002,
	SocialProviderConnectCancelled = 7000,
	SocialProviderNotConnected = 7001
}
