/*
 * Immutable pair of a non-empty name and a PrivacyLevel, used by FieldTypeRegistry for its name
 * lookups.
 */
using System;

internal sealed class ValueMapping {
    private readonly string name;
    private readonly PrivacyLevel value;

    public ValueMapping(string name, PrivacyLevel value) {
        // An empty name also throws ArgumentNullException, not just a null one.
        if (string.IsNullOrEmpty(name)) {
            throw new ArgumentNullException(StringTable2.art(-582798939));
        }

        this.name = name;
        this.value = value;
    }

    public string Name() {
        return name;
    }

    public PrivacyLevel Value() {
        return value;
    }
}
