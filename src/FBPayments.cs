/*
 * Logs the player in through the game manager on Start, and on BuyPack asks the Facebook Graph API
 * to scrape a payment pack page, then reads the pack's first price entry.
 */
using System;
using Facebook.Unity;
using SimpleJson;
using UnityEngine;

public class FBPayments : MonoBehaviour
{
    static Action<bool> bkw;

    public FBPayments()
    {
    }

    public void BuyPack()
    {
        string str = WWW.EscapeURL("http://fb.game.example/payments/packs/promopack5000.html");
        // The page address is escaped because it travels inside the id query parameter;
        // scrape=true asks the Graph API to refetch that object.
        string url = "?id=" + str + "&scrape=true&method=post";
        FB.API(url, HttpMethod.POST, new FacebookDelegate<IGraphResult>(APICallback), null);
    }

    private void APICallback(IGraphResult result)
    {
        JSONNode dictionary = DictionaryExtensions.GetValue(JSON.Parse(result.RawResult), "data") as JSONNode;
        JSONArray jSONArray = DictionaryExtensions.GetValue(dictionary, "price") as JSONArray;
        // Only the first entry of the price array is read, for both currency and amount.
        string str = ConvertJson.ToString(DictionaryExtensions.GetValue((jSONArray)[0], "currency"));
        string @string = ConvertJson.ToString(DictionaryExtensions.GetValue((jSONArray)[0], "amount"));
    }

    private void Start()
    {
        GameManager.Instance.CallFBLogin(delegate (bool obj)
        {
            Debug.LogError("FbPayments login result: " + obj);
        });
    }
}
