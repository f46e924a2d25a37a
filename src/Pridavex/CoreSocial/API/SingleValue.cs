/*
 * Holds a float as a PrimitiveValue, answers each typed getter by converting that float, and binds
 * the float directly when it handles a command session.
 */
using System;
using System.Globalization;

internal class SingleValue : PrimitiveValue, IMessageHandler {
	private float _value;

	public SingleValue(float value) {
		_value = value;
	}

	protected float ReadValue() {
		return _value;
	}

	protected void WriteValue(float value) {
		_value = value;
	}

	protected override IRecordBuilder CreateKind() {
		return new SingleValue2(_value);
	}

	protected override IValueBag CreateCopy() {
		return new SingleValue(_value);
	}

	/// <summary>
	/// Invariant culture fixes the decimal point, so 1.5f gives "1.5" under every locale.
	/// </summary>
	protected override string GetStringValue() {
		return _value.ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The integer getters truncate toward zero, so 2.7f yields 2.
	/// </summary>
	protected override int GetInt32Value() {
		return (int)_value;
	}

	protected override uint GetUInt32Value() {
		return (uint)_value;
	}

	protected override long GetInt64Value() {
		return (long)_value;
	}

	protected override ulong GetUInt64Value() {
		return (ulong)_value;
	}

	protected override float GetSingleValue() {
		return _value;
	}

	protected override double GetDoubleValue() {
		return _value;
	}

	protected override decimal GetDecimalValue() {
		return new decimal(_value);
	}

	/// <summary>
	/// Magnitudes up to 0.1 count as false, so 0.05f is false and -0.2f is true.
	/// </summary>
	protected override bool GetBooleanValue() {
		return Math.Abs(_value) > 0.1f;
	}

	protected override object GetObjectValue() {
		return _value;
	}

	/// <summary>
	/// Throws InvalidCastException when the session does not implement IDataBinder.
	/// </summary>
	void IMessageHandler.Handle(ICommandSession session) {
		((IDataBinder)session).BindValue(_value);
	}
}
