/*
 * Turns a Unity IAP Product into server requests that send the product id together with its
 * receipt, re-nesting the receipt fields for the purchase and restore-log endpoints. The receipt
 * string is unpacked in two steps with JsonUtility: first into Receipt, then its Payload string
 * into Payload, whose json string is parsed again into a JSONObject so it is sent as a nested
 * object rather than as escaped text.
 */
using System;
using UnityEngine;
using BestHTTP;
using LitJson;
using UnityEngine.Purchasing;
public class IAPConnector
{
    public IAPConnector()
    {
    }

    /// <summary>
    /// Field names match the receipt's JSON keys, since JsonUtility maps by exact field name;
    /// missing keys keep the empty-string defaults.
    /// </summary>
    [Serializable]
    public class Receipt
    {
        public string Store = string.Empty;
        public string TransactionID = string.Empty;
        public string Payload = string.Empty;
    }

    /// <summary>
    /// Inner payload: json holds the store's purchase data as a string and signature is forwarded
    /// unchanged.
    /// </summary>
    [Serializable]
    public class Payload
    {
        public string json = string.Empty;
        public string signature = string.Empty;
    }

    public static CLHttpRequest PurchaseRequest(Product p, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
    {
        CLHttpRequest request = CLHttpRequest.POST(NetworkConstants.PURCHASE, delegate (JsonData jd)
        {
        }
        , complete, error);

        string lr_receipt = p.receipt;
        // Receipt string is parsed to Receipt, then receipt.Payload is parsed again to Payload;
        // both steps depend on the nested JSON-in-string layout.
        Receipt receipt = JsonUtility.FromJson<Receipt>(lr_receipt);
        Payload payload = JsonUtility.FromJson<Payload>(receipt.Payload);
        JSONObject jsonJson = new JSONObject();
        // Parsing payload.json into a JSONObject makes the purchase data a nested object in the
        // body.
        jsonJson.AddField("json", new JSONObject(payload.json));
        jsonJson.AddField("signature", payload.signature);
        JSONObject jsonPurchaseObject = new JSONObject();
        jsonPurchaseObject.AddField("Store", receipt.Store);
        jsonPurchaseObject.AddField("TransactionID", receipt.TransactionID);
        jsonPurchaseObject.AddField("Payload", jsonJson);
        JSONObject jsonParameter = new JSONObject();
        jsonParameter.AddField("product_id", p.definition.id);
        jsonParameter.AddField("receipt", jsonPurchaseObject);
        request.setPostData(jsonParameter);

        return request;
    }

    public static CLHttpRequest CreateRestorePurchaseLogRequest(Product p, ParseMethodDelegate complete, CustomErrorHandlerDelegate error)
    {
        CLHttpRequest request = CLHttpRequest.POST(NetworkConstants.CREATE_RESTORE_PURCHASE_LOG, delegate (JsonData jd)
        {
        }
        , complete, error);

        JSONObject jsonReceiptObject = new JSONObject();
        // With a receipt, it is unpacked as in PurchaseRequest; without one, fixed literal Store,
        // TransactionID and Payload strings are sent so the request body keeps the same shape.
        if (p.hasReceipt)
        {
            string lr_receipt = p.receipt;
            Receipt receipt = JsonUtility.FromJson<Receipt>(lr_receipt);
            Payload payload = JsonUtility.FromJson<Payload>(receipt.Payload);
            JSONObject jsonJson = new JSONObject();
            jsonJson.AddField("json", new JSONObject(payload.json));
            jsonJson.AddField("signature", payload.signature);

            jsonReceiptObject.AddField("Store", receipt.Store);
            jsonReceiptObject.AddField("TransactionID", receipt.TransactionID);
            jsonReceiptObject.AddField("Payload", jsonJson);

        }
        else
        {
            jsonReceiptObject.AddField("Store", "GooglePlay");
            jsonReceiptObject.AddField("TransactionID", "iOS to Android TransactionID");
            jsonReceiptObject.AddField("Payload", "iOS to Android Payload");

        }

        JSONObject jsonParameter = new JSONObject();
        jsonParameter.AddField("receipt", jsonReceiptObject);
        jsonParameter.AddField("product_id", p.definition.id);
        request.setPostData(jsonParameter);

        return request;
    }

    /// <summary>
    /// Replaces each backslash-backslash-quote sequence with backslash-quote and returns the
    /// result.
    /// </summary>
    private static string ValidationReceipt(string receipt)
    {
        receipt = receipt.Replace("\\\\\"", "\\\"");
        return receipt;
    }

}
