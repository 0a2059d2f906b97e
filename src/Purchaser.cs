using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using Pb;

/// <summary>
/// The game's glue over Unity IAP: registers the shop's products, starts purchases and hands
/// each store receipt to the game server (PBPaymentStart). A purchase stays pending in the
/// store until the server has accepted its receipt.
/// </summary>
public class Purchaser : CMonoSingleton<Purchaser>, IStoreListener
{
    public enum InitializeState
    {
        Initializing,
        Success,
        Failure,
    }

    public enum PurchaseResult
    {
        Success,            // the store was asked to buy
        NotInitialized,
        ProductNotFound,
        PurchaseInProgress,
    }

    /// <summary>
    /// Results of the checks BuyProductID makes before the store is asked.
    /// </summary>
    public static class PurchaseCheckResult
    {
        public const PurchaseResult OK = PurchaseResult.Success;
    }

    IStoreController m_StoreController;
    Action<InitializeState> m_OnInitialized;
    Action<Product> m_OnPurchaseSuccess;
    Action<Product, PurchaseFailureReason> m_OnPurchaseFailure;
    /// <summary>
    /// Products paid in the store whose receipt the server has not yet accepted.
    /// </summary>
    readonly List<Product> m_PendingProducts = new List<Product>();

    /// <summary>
    /// Fetches the product ids of the paid and pass items from the server and registers them
    /// with the store; i_Callback gets Success or Failure.
    /// </summary>
    public void Initialize(Action<InitializeState> i_Callback)
    {
        if (m_StoreController != null)
        {
            if (i_Callback != null) i_Callback(InitializeState.Success);
            return;
        }
        m_OnInitialized = i_Callback;
        SingletonBase<ShopDataManager>.Instance.InitializeIAPManager(productIds =>
        {
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (string id in productIds)
            {
                builder.AddProduct(id, ProductType.Consumable);
            }
            UnityPurchasing.Initialize(this, builder);
        },
        () => EndInitialize(InitializeState.Failure), this);
    }

    void EndInitialize(InitializeState i_State)
    {
        Action<InitializeState> callback = m_OnInitialized;
        m_OnInitialized = null;
        if (callback != null) callback(i_State);
    }

    /// <summary>
    /// Asks the store to buy a product. On success the store's answer arrives later through
    /// i_OnSuccess (then send the receipt with SendPurchase) or i_OnFailure.
    /// </summary>
    public PurchaseResult BuyProductID(string i_ProductId, Action<Product> i_OnSuccess, Action<Product, PurchaseFailureReason> i_OnFailure)
    {
        if (m_StoreController == null)
        {
            return PurchaseResult.NotInitialized;
        }
        if (m_OnPurchaseSuccess != null || m_OnPurchaseFailure != null)
        {
            return PurchaseResult.PurchaseInProgress;
        }
        Product product = m_StoreController.products.WithID(i_ProductId);
        if (product == null || !product.availableToPurchase)
        {
            return PurchaseResult.ProductNotFound;
        }
        m_OnPurchaseSuccess = i_OnSuccess;
        m_OnPurchaseFailure = i_OnFailure;
        m_StoreController.InitiatePurchase(product);
        return PurchaseResult.Success;
    }

    /// <summary>
    /// Sends a paid product's receipt to the server. When the server has booked it (SUCCESS or
    /// ALREADY) the store purchase is confirmed and no longer pending.
    /// </summary>
    public void SendPurchase(Product i_Product, Action<PBPaymentStartResp.Status> i_Callback)
    {
        PBPaymentStart pb = new PBPaymentStart();
        pb.Receipt = i_Product.receipt ?? string.Empty;
        CMonoSingleton<CWebRequestManager>.Instance.Send(pb, this, (EWebSockResult i_Result, object i_RespObj) =>
        {
            PBPaymentStartResp resp = i_RespObj as PBPaymentStartResp;
            PBPaymentStartResp.Status status = (i_Result == EWebSockResult.Success && resp != null) ? resp.status : PBPaymentStartResp.Status.FAILURE;
            if (status == PBPaymentStartResp.Status.SUCCESS || status == PBPaymentStartResp.Status.ALREADY)
            {
                m_PendingProducts.Remove(i_Product);
                if (m_StoreController != null) m_StoreController.ConfirmPendingPurchase(i_Product);
            }
            if (i_Callback != null) i_Callback(status);
        });
    }

    /// <summary>
    /// Paid products the server has not yet booked (e.g. from an earlier session).
    /// </summary>
    public Product[] GetPendingProducts()
    {
        return m_PendingProducts.ToArray();
    }

    /// <summary>
    /// Sends the receipt of every pending product, one after another, then calls i_OnEnd.
    /// </summary>
    public IEnumerator CheckPendingItems(Action i_OnEnd)
    {
        foreach (Product product in m_PendingProducts.ToArray())
        {
            bool done = false;
            SendPurchase(product, status => done = true);
            while (!done)
            {
                yield return null;
            }
        }
        if (i_OnEnd != null) i_OnEnd();
    }

    #region IStoreListener
    public void OnInitialized(IStoreController i_Controller, IExtensionProvider i_Extensions)
    {
        m_StoreController = i_Controller;
        EndInitialize(InitializeState.Success);
    }

    public void OnInitializeFailed(InitializationFailureReason i_Error)
    {
        Debug.LogError("IAP initialize failed: " + i_Error);
        EndInitialize(InitializeState.Failure);
    }

    /// <summary>
    /// The store reports a paid product. It stays pending until SendPurchase got it booked.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs i_Args)
    {
        Product product = i_Args.purchasedProduct;
        if (!m_PendingProducts.Contains(product))
        {
            m_PendingProducts.Add(product);
        }
        Action<Product> onSuccess = m_OnPurchaseSuccess;
        m_OnPurchaseSuccess = null;
        m_OnPurchaseFailure = null;
        if (onSuccess != null) onSuccess(product);
        return PurchaseProcessingResult.Pending;
    }

    public void OnPurchaseFailed(Product i_Product, PurchaseFailureReason i_Reason)
    {
        Action<Product, PurchaseFailureReason> onFailure = m_OnPurchaseFailure;
        m_OnPurchaseSuccess = null;
        m_OnPurchaseFailure = null;
        if (onFailure != null) onFailure(i_Product, i_Reason);
    }
    #endregion
}
