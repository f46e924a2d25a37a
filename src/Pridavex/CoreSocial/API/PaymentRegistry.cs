/*
 * Keeps the open and failed payment records in two lists and saves them through CacheStore when
 * they change. AddPayment replaces any record with the same name, files it by state and then calls
 * Notify. The IRecordWriter side writes both lists into a command session, and the
 * IEventSubscriber side reads them back from a bag. The sync object guards the lists in AddPayment
 * and Write, and ReadPayment needs the context to be a PackageInfo.
 */
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class PaymentRegistry : IEventSubscriber, IRecordWriter {
    /// <summary>
    /// Lock taken by AddPayment and Write, so Write does not run while AddPayment is changing a
    /// list.
    /// </summary>
    private readonly object sync;
    private IList<PaymentRecord> pendingPayments;
    private IList<PaymentRecord> failedPayments;
    private LocalizedAsset context;
    private ProviderCatalog options;

    internal PaymentRegistry(LocalizedAsset context, ProviderCatalog options) {
        if (context == null) {
            throw new ArgumentNullException(StringTable2.art(-582807146));
        }

        if (options == null) {
            throw new ArgumentNullException(StringTable2.art(-582811439));
        }

        SetContext(context);
        SetOptions(options);
        sync = new object();
        SetPendingPayments(new List<PaymentRecord>());
        SetFailedPayments(new List<PaymentRecord>());
    }

    public bool HasPending() {
        return PendingPayments() != null && PendingPayments().Count > 0;
    }

    public bool HasFailed() {
        return FailedPayments() != null && FailedPayments().Count > 0;
    }

    internal IList<PaymentRecord> PendingPayments() {
        return pendingPayments;
    }

    private void SetPendingPayments(IList<PaymentRecord> value) {
        pendingPayments = value;
    }

    internal IList<PaymentRecord> FailedPayments() {
        return failedPayments;
    }

    private void SetFailedPayments(IList<PaymentRecord> value) {
        failedPayments = value;
    }

    internal LocalizedAsset Context() {
        return context;
    }

    private void SetContext(LocalizedAsset value) {
        context = value;
    }

    internal ProviderCatalog Options() {
        return options;
    }

    private void SetOptions(ProviderCatalog value) {
        options = value;
    }

    /// <summary>
    /// Records without a name are ignored. For example, a record whose name is already pending and
    /// whose state is now Failed is removed from the pending list and added to the failed list, and
    /// Notify runs once. A record in any other state is only removed, and Notify still runs if
    /// something was removed.
    /// </summary>
    internal void AddPayment(PaymentRecord payment) {
        if (payment == null) {
            throw new ArgumentNullException(StringTable2.art(-582811597));
        }

        if (!payment.HasName()) {
            return;
        }

        bool added = false;
        bool removed = false;
        Pridavex.CoreSocial.API.Model.PaymentState state;
        object lockObject;
        Monitor.Enter(lockObject = sync);
        try {
            removed |= RemoveExisting(PendingPayments(), payment);
            removed |= RemoveExisting(FailedPayments(), payment);
            state = payment.GetState();
            if (IsOpen(state)) {
                PendingPayments().Add(payment);
                added = true;
            } else if (IsFailed(state)) {
                FailedPayments().Add(payment);
                added = true;
            }
        } finally {
            Monitor.Exit(lockObject);
        }

        // Notify is called after the lock is released, and only when a list changed.
        if (added || removed) {
            Notify();
        }
    }

    /// <summary>
    /// Created and Pending both count as open.
    /// </summary>
    private bool IsOpen(Pridavex.CoreSocial.API.Model.PaymentState state) {
        return state == Pridavex.CoreSocial.API.Model.PaymentState.Created || state == Pridavex.CoreSocial.API.Model.PaymentState.Pending;
    }

    private bool IsFailed(Pridavex.CoreSocial.API.Model.PaymentState state) {
        return state == Pridavex.CoreSocial.API.Model.PaymentState.Failed;
    }

    /// <summary>
    /// Matches by name and removes only the first match, then stops. A null or empty list returns
    /// false.
    /// </summary>
    private static bool RemoveExisting(IList<PaymentRecord> payments, PaymentRecord payment) {
        if (payments != null && payments.Count > 0 && payment != null) {
            for (int i = 0; i < payments.Count; i++) {
                if (payment.NameEquals(payments[i].__nfc2816b2bacc0563f3ec3d51())) {
                    payments.RemoveAt(i);
                    return true;
                }
            }
        }

        return false;
    }

    internal void Notify() {
        CacheStore.SaveSession(this, Context());
    }

    /// <summary>
    /// Each list is written under its own key, and only when it is non-empty, all while holding
    /// sync. The outer scope is disposed even if a record's Write throws.
    /// </summary>
    void IRecordWriter.Write(ICommandSession session) {
        IKeyedBinder scope = ((IParameterBinder)session).__n8dafb2a7d53b4bbfbf9d8097();
        try {
            lock (sync) {
                if (HasPending()) {
                    using (((IParameterBinder)session).__n8dafb2a7d53b4bbfbf9d8097(StringTable2.art(-582811587))) {
                        foreach (PaymentRecord payment in PendingPayments()) {
                            payment.Write(session);
                        }
                    }
                }

                if (HasFailed()) {
                    using (((IParameterBinder)session).__n8dafb2a7d53b4bbfbf9d8097(StringTable2.art(-582811628))) {
                        foreach (PaymentRecord payment in FailedPayments()) {
                            payment.Write(session);
                        }
                    }
                }
            }
        } finally {
            if (scope != null) {
                scope.Dispose();
            }
        }
    }

    /// <summary>
    /// Appends every record found under each key to the current lists, without the name-based
    /// replacement or state filtering that AddPayment applies.
    /// </summary>
    void IEventSubscriber.Subscribe(IValueBag bag) {
        if (bag.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582811587))) {
            foreach (IValueBag entry in bag.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582811587)).__nbc1cd1113cdeb30ac7da2e22()) {
                PendingPayments().Add(ReadPayment(entry));
            }
        }

        if (bag.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582811628))) {
            foreach (IValueBag entry in bag.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582811628)).__nbc1cd1113cdeb30ac7da2e22()) {
                FailedPayments().Add(ReadPayment(entry));
            }
        }
    }

    private PaymentRecord ReadPayment(IValueBag bag) {
        // The record is constructed from the string under this key, read with a null default, and
        // ReadWithContext fills in the rest. The cast throws InvalidCastException if the context
        // is not a PackageInfo.
        PaymentRecord payment = new PaymentRecord(bag.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582797173), (string)null).__nbc1cd1113cdeb30ac7da2e22());
        payment.ReadWithContext((PackageInfo)Context(), Options(), bag);
        return payment;
    }
}
