/*
 * Handles a store purchase in ProcessPurchase, and hands every other store callback on to the
 * wrapped listener unchanged. ProcessPurchase tracks RECEIVED and VALIDATING, calls the validate
 * delegate, and branches on its result. Only a purchase that validates and is applied reaches the
 * game's own ProcessPurchase; the other outcomes reach the game through Fail as OnPurchaseFailed.
 * The set of validated but unapplied ids is static, so all instances in the process share it, and
 * it is empty after a restart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Alsanor.Services.InAppPurchase.Integration
{
    /// <summary>
    /// Wraps the game's store listener so that a purchase counts only once the backend has validated
    /// its receipt: validate, then apply to the user's state, tracking each state. A valid purchase
    /// that cannot be applied yet stays pending at the store and comes again; a rejected one is
    /// finished and reported to the game as failed; one whose validation gave no answer stays pending
    /// unless finishUnknownTransactions is set.
    /// </summary>
    public class ValidatingStoreListener : IStoreListener
    {
        /// <summary>
        /// Validated but not applied yet: the backend answers REVALIDATED when such a purchase comes
        /// again, which is expected for these.
        /// </summary>
        static readonly HashSet<string> _validatedNotApplied = new HashSet<string>();

        readonly IStoreListener _listener;
        readonly Func<Transaction, TransactionValidationResult> _validate;
        readonly Func<Transaction, bool> _apply;
        readonly Action<TransactionState, Transaction> _track;
        readonly bool _finishUnknownTransactions;

        public ValidatingStoreListener(IStoreListener listener, Func<Transaction, TransactionValidationResult> validate,
            Func<Transaction, bool> apply, Action<TransactionState, Transaction> track, bool finishUnknownTransactions)
        {
            _listener = listener;
            _validate = validate;
            _apply = apply;
            _track = track;
            _finishUnknownTransactions = finishUnknownTransactions;
        }

        public void OnInitialized(IStoreController controller)
        {
            _listener.OnInitialized(controller);
        }

        public void OnInitializedFailed(InitializationFailureReason error)
        {
            _listener.OnInitializedFailed(error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            var transaction = e.transaction;
            _track(TransactionState.RECEIVED, transaction);
            _track(TransactionState.VALIDATING, transaction);
            var result = _validate(transaction);
            AlsanorPurchasingLoggingUtil.Log("transaction " + transaction.transactionId + " validated: " + result);
            // A REVALIDATED answer counts as VALID only for an id this process validated earlier
            // but could not apply. For example, if apply returns false, the id is stored and
            // Pending is returned. The store then delivers the purchase again, the backend answers
            // REVALIDATED, and apply is tried again.
            if (result == TransactionValidationResult.REVALIDATED && _validatedNotApplied.Contains(transaction.transactionId))
            {
                result = TransactionValidationResult.VALID;
            }

            switch (result)
            {
                case TransactionValidationResult.VALID:
                    _track(TransactionState.VALID, transaction);
                    // Returning Pending keeps the transaction open at the store, so the purchase
                    // comes back later and apply runs again.
                    if (!_apply(transaction))
                    {
                        _validatedNotApplied.Add(transaction.transactionId);
                        return PurchaseProcessingResult.Pending;
                    }
                    // The id is dropped once applied, so a later REVALIDATED for it takes the
                    // unexpected-revalidation branch.
                    _validatedNotApplied.Remove(transaction.transactionId);
                    _track(TransactionState.COMPLETED, transaction);
                    // The game's listener decides whether the store finishes the purchase.
                    // FINALIZED is tracked only when it returns Complete.
                    var processing = _listener.ProcessPurchase(e);
                    if (processing == PurchaseProcessingResult.Complete)
                    {
                        _track(TransactionState.FINALIZED, transaction);
                    }
                    return processing;

                case TransactionValidationResult.INVALID:
                    _track(TransactionState.INVALID, transaction);
                    Fail(transaction, PurchaseFailureReason.SignatureInvalid, "The backend rejected the receipt");
                    // Complete finishes a rejected purchase at the store, so it is not delivered
                    // again.
                    return PurchaseProcessingResult.Complete;

                case TransactionValidationResult.REVALIDATED:
                    _track(TransactionState.UNEXPECTED_REVALIDATION, transaction);
                    Fail(transaction, PurchaseFailureReason.Unknown, "The receipt was validated before");
                    return PurchaseProcessingResult.Complete;

                default:
                    _track(TransactionState.VALIDATION_UNKNOWN, transaction);
                    Fail(transaction, PurchaseFailureReason.ServerSideValidationFailedTryAgainLater, "The receipt could not be validated");
                    // With Pending, the store keeps the purchase and delivers it again for another
                    // validation attempt. The game still gets a failure report each time.
                    return _finishUnknownTransactions ? PurchaseProcessingResult.Complete : PurchaseProcessingResult.Pending;
            }
        }

        public void OnPurchaseFailed(PurchaseFailedEventArgs e)
        {
            _listener.OnPurchaseFailed(e);
        }

        public void OnLogNativeMessage(LogType type, string message)
        {
            _listener.OnLogNativeMessage(type, message);
        }

        public void OnPurchaseDeferred(string productId)
        {
            _listener.OnPurchaseDeferred(productId);
        }

        void Fail(Transaction transaction, PurchaseFailureReason reason, string message)
        {
            // The failure sent to the game carries only the product id from the transaction.
            _listener.OnPurchaseFailed(new PurchaseFailedEventArgs(new Product { productId = transaction.productId }, reason, message));
        }
    }
}
