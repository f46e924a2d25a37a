/*
 * Carries a payment outcome and its record to event handlers; both are required and fixed at
 * construction. Handled starts false and is the one value handlers can change, through SetHandled.
 */
using System;

internal sealed class PaymentEventArgs : EventArgs {
    private bool handled;
    private PaymentOperationBase outcome;
    private PaymentRecord payment;

    /// <summary>
    /// Throws ArgumentNullException for either null argument before any field is set.
    /// </summary>
    public PaymentEventArgs(PaymentOperationBase outcome, PaymentRecord payment) {
        if (outcome == null) {
            throw new ArgumentNullException(StringTable2.art(-582796820));
        }

        if (payment == null) {
            throw new ArgumentNullException(StringTable2.art(-582811597));
        }

        SetOutcome(outcome);
        SetPayment(payment);
    }

    public bool Handled() {
        return handled;
    }

    public void SetHandled(bool value) {
        handled = value;
    }

    public PaymentOperationBase Outcome() {
        return outcome;
    }

    private void SetOutcome(PaymentOperationBase value) {
        outcome = value;
    }

    public PaymentRecord Payment() {
        return payment;
    }

    private void SetPayment(PaymentRecord value) {
        payment = value;
    }
}
