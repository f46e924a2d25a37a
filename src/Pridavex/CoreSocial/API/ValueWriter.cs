using System;

internal sealed class ValueWriter : TextValue, IRecordBuilder, IValueBag {
    public ValueWriter(string value) : base(value)
    { 
    }

    public ValueWriter(Guid value) : base(value)
    {
    }

    bool IValueBag.Contains()
    {
        return true;
    }

    IRecordBuilder IValueBag.Duplicate()
    {
        return new ValueWriter(this.GetValue());
    }

    void IRecordBuilder.SetValue(string value)
    {
        this.SetValueInternal(value);
    }

    void IRecordBuilder.SetValue(int value)
    {
        this.SetValueInternal(value.ToString());
    }

    void IRecordBuilder.SetValue(UInt32 value)
    {
        this.SetValueInternal(value.ToString());
    }

    void IRecordBuilder.SetValue(long value)
    {
        this.SetValueInternal(value.ToString());
    }

    void IRecordBuilder.SetValue(UInt64 value)
    {
        this.SetValueInternal(value.ToString());
    }

    void IRecordBuilder.SetValue(float value)
    {
        this.SetValueInternal(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    void IRecordBuilder.SetValue(double value)
    {
        this.SetValueInternal(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    public void SetValue (decimal value)
    {
        this.SetValueInternal (value.ToString (System.Globalization.CultureInfo.InvariantCulture));
    }

    void IRecordBuilder.SetValue (DateTime value)
    {
        this.SetValueInternal (DateTimeTicks.Format (value));
    }

    public void SetValue (DateTime value, TimestampFormat type)
    {
        this.SetValueInternal (DateTimeTicks.Format (value));
    }

    void IRecordBuilder.SetValue(System.TimeSpan value)
    {
        this.SetValueInternal (DateTimeTicks.Format (value));
    }

    void IRecordBuilder.SetValue(bool value)
    {
        this.SetValueInternal (DateTimeTicks.FormatBoolean (value));
    }

    void IRecordBuilder.SetValue(System.Guid value)
    {
        this.SetValueInternal (DateTimeTicks.Format (value));
    }

    void IRecordBuilder.SetValue(IValueBag value)
    {
        this.SetValueInternal(value != null ? value.AsString() : null);
    }

    void IRecordBuilder.SetValue()
    {
        this.SetValueInternal(null);
    }

    void IRecordBuilder.SetValue(int index, string value) {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.SetValue (int index, int value) {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.SetValue (int index, UInt32 value) {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.SetValue (int index, long value) {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.SetValue (int index, UInt64 value) {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.SetValue (int index, float value) {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.SetValue (int index, double value) {
        throw new System.InvalidOperationException ();
    }

    public void SetValue (int index, decimal value) {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.SetValue (int index, System.DateTime value) {
        throw new System.InvalidOperationException ();
    }

    public void SetValue (int index, System.DateTime value, TimestampFormat type) {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.SetValue (int index, System.TimeSpan value) {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.SetValue (int index, bool value) {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.SetValue (int index, System.Guid value) {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.SetValue (int index, IValueBag value) {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.AddValue (int index) {
        throw new System.InvalidOperationException ();
    }

    IRecordBuilder IRecordBuilder.SelectChild (int index) {
        throw new System.InvalidOperationException ();
    }

    IRecordBuilder IRecordBuilder.SelectElement (int index) {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.AddValue (int index, string value) {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.AddValue (int index, int value) {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.AddValue (int index, UInt32 value) {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.AddValue (int index, long value) {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.AddValue (int index, UInt64 value) {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.AddValue (int index, float value) {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.AddValue (int index, double value) {
        throw new System.InvalidOperationException ();
    }

    public void AddValue (int index, decimal value) {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.AddValue (int index, System.DateTime value) {
        throw new System.InvalidOperationException ();
    }

    public void AddValue (int index, System.DateTime value, TimestampFormat type) {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.AddValue (int index, System.TimeSpan value) {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.AddValue (int index, bool value) {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.AddValue (int index, System.Guid value) {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.AddValue (int index, IValueBag value) {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.RemoveEntry (int index) {
        throw new System.InvalidOperationException ();
    }

    IRecordBuilder IRecordBuilder.OpenGroup (int index) {
        throw new System.InvalidOperationException ();
    }

    IRecordBuilder IRecordBuilder.OpenNested (int index) {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.ClearAt(int index)
    {
        this.SetValueInternal(this.GetValueInternal().Remove(index, 1));
    }

    void IRecordBuilder.AddValue()
    {
        this.SetValueInternal(null);
    }

    void IRecordBuilder.SetValue(string component, string value)
    {
        throw new System.InvalidOperationException();
    }

    void IRecordBuilder.SetValue(string component, int value)
    {
        throw new System.InvalidOperationException();
    }

    void IRecordBuilder.SetValue(string component, UInt32 value)
    {
        throw new System.InvalidOperationException();
    }

    void IRecordBuilder.SetValue(string component, long value)
    {
        throw new System.InvalidOperationException();
    }

    void IRecordBuilder.SetValue(string component, UInt64 value)
    {
        throw new System.InvalidOperationException();
    }

    void IRecordBuilder.SetValue(string component, float value)
    {
        throw new System.InvalidOperationException();
    }

    void IRecordBuilder.SetValue(string component, double value)
    {
        throw new System.InvalidOperationException();
    }

    public void SetValue (string component, decimal value)
    {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.SetValue(string component, DateTime value)
    {
        throw new System.InvalidOperationException();
    }

    public void SetValue(string component, DateTime value, TimestampFormat type)
    {
        throw new System.InvalidOperationException();
    }

    void IRecordBuilder.SetValue(string component, System.TimeSpan value)
    {
        throw new System.InvalidOperationException();
    }

    void IRecordBuilder.SetValue (string component, bool value)
    {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.SetValue (string component, System.Guid value)
    {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.SetValue (string component, IValueBag value)
    {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.AddValue (string component)
    {
        throw new System.InvalidOperationException ();
    }

    IRecordBuilder IRecordBuilder.SelectByName (string component)
    {
        throw new System.InvalidOperationException ();
    }

    IRecordBuilder IRecordBuilder.SelectByPath (string component)
    {
        throw new System.InvalidOperationException ();
    }

    void IRecordBuilder.RemoveByName (string component)
    {
        throw new System.InvalidOperationException ();
    }
}
