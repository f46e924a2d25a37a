/// <summary>
/// Error codes grouped mostly by tens per area: mandatory parameters from 1, registration from 10,
/// challenges from 20, users from 30, buddyhood 40, payment 50, devices 60, on up to game items
/// from 120. A member without a value counts up from the member just before it, not from its
/// position. So 999 and 777 near the top do not shift the codes that follow.
/// </summary>
internal enum ErrorCode
{
	Undefined = 0,
	ClientInternalError = 999,
	WizardIncomplete = 777,
	/// <summary>
	/// Setting 1 here restarts counting, so MandatoryParamMissing is 2 and
	/// OptionalObjectMissingAlthoughParamterGiven is 6.
	/// </summary>
	MandatoryInvalidArguments = 1,
	MandatoryParamMissing,
	MandatoryParamOfWrongType,
	MandatoryParamValueNotAllowed,
	MandatoryParamTypeMissing,
	OptionalObjectMissingAlthoughParamterGiven,
	RegistrationInvalidArguments = 10,
	RegistrationInvalidUserOrPassword,
	RegistrationIncomplete,
	RegistrationFailed,
	RegistrationParamterMissing,
	RegistrationDeviceMissing,
	RegistrationDeviceBelongsNotToUser,
	RegistrationDeviceIsReset,
	RegistrationDeviceIsBanned,
	RegistrationDeviceBelongsNotToFacebookUser,
	/// <summary>
	/// The explicit 200 sits outside the registration run, which otherwise fills 10 to 19.
	/// </summary>
	RegistrationFacebookLoginDeactivated = 200,
	ChallengeInvalidArguments = 20,
	ChallengeUpdateInvalidArguments,
	ChallengeUpdateAlreadyAssigned,
	ChallengeCannotAssignYourself,
	ChallengeInsufficientFunds,
	ChallengeGameLevelMismatch,
	ChallengeUpdateGameLevelMismatch,
	ChallengeAlreadyAssignedYourself,
	/// <summary>
	/// Negative challenge codes are each set explicitly; the positive challenge run fills 20 to 27.
	/// </summary>
	ChallengeCannotAccept = -20,
	ChallengeCannotReject = -21,
	ChallengeNotParticipant = -22,
	ChallengeGameModeMismatch = -23,
	UserNotFound = 30,
	UserInvalidArguments,
	UserInvalidDevice,
	UserInvalidLoginDueToBadLanguage,
	BuddyhoodInvalidArguments = 40,
	BuddyhoodNotFound,
	PaymentInvalidCreditCard = 50,
	PaymentPriceNotFound,
	PaymentBookAlreadyRedeemedByUser,
	PaymentBookAlreadyRedeemed,
	/// <summary>
	/// Payment skips 54 to 58; PaymentBookAlreadyRedeemed ends the run at 53.
	/// </summary>
	PaymentBookGeneralError = 59,
	DeviceNotExists = 60,
	DeviceFreed,
	DeviceBanned,
	ScoreRankingInvalidRequest = 70,
	ScoreListNotSupported = 71,
	SearchListNotFound = 80,
	CurrencyConvertMismatch = 90,
	AchievementCreate = 100,
	AchievementRemove,
	AchievementNotFound,
	AchievementListMissing,
	AchievementUserMissing,
	AchievementListItemMissing,
	AchievementListChecksumMissing,
	AchievementListItemChecksumIncorrect,
	AchievementGameMissing,
	AchievementGameIncorrect,
	SocialProviderDisconnected,
	UserContextInvalidArguments = 110,
	UserContextUpdateInvalidArguments = 111,
	UserContextCannotInitialize = 112,
	UserContextVersionMismatch = 113,
	GameItemNotPurchased = 120,
	GameItemReceiptDataVerificationFailed,
	GameItemReceiptDataDoesNotMatchGameItem,
	GameItemReceiptDataMissingInformation,
	GameItemReceiptDataUnparseable,
	GameWithoutReleasedAchievementList = 141
}
