/*
 * Wraps a required IPlayerNotifier response together with a PaymentError for event handlers. The
 * error may be null, while a null response throws ArgumentNullException.
 */
using System;

internal sealed class ResponseEventArgs3 : EventArgs {
    private IPlayerNotifier response;
    private PaymentError context;

    internal ResponseEventArgs3(IPlayerNotifier response, PaymentError context) {
        if (response == null) {
            throw new ArgumentNullException(StringTable2.art(-582811614));
        }

        SetResponse(response);
        SetContext(context);
    }

    public IPlayerNotifier Response() {
        return response;
    }

    private void SetResponse(IPlayerNotifier value) {
        response = value;
    }

    public PaymentError Context() {
        return context;
    }

    private void SetContext(PaymentError value) {
        context = value;
    }
}
