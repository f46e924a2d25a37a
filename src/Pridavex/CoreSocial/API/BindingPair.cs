/// <summary>
/// Carries a profile controller, which goes to the ContextArgs base, together with a PaymentError
/// and an IChangeNotifier that the constructor sets once and read-only accessor methods expose.
/// </summary>
internal sealed class BindingPair : ContextArgs<IProfileController> {
	private PaymentError _schema;
	private IChangeNotifier _metadata;

	internal BindingPair(IProfileController controller, PaymentError schema, IChangeNotifier metadata) : base(controller) {
		SetSchema(schema);
		SetMetadata(metadata);
	}

	public PaymentError Schema() {
		return _schema;
	}

	private void SetSchema(PaymentError value) {
		_schema = value;
	}

	public IChangeNotifier Metadata() {
		return _metadata;
	}

	private void SetMetadata(IChangeNotifier value) {
		_metadata = value;
	}
}
