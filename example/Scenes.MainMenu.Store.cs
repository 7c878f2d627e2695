using System;
using IxlaVel.Gaming.Engine;
using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        const int StoreLayer = 10;

        /// <summary>
        /// The store's buttons (x 200, upper half, layer 10, seen by "StoreCam"): one "PurchaseItem" button per product of
        /// the config, its data the product id, and "RestorePurchase". GoogleInApps, kept from the first scene, answers them.
        /// </summary>
        static partial void AddMainMenuStore()
        {
            Camera cam = GuiCamera("StoreCam", 200f, 2f, StoreLayer);

            string[,] products =
            {
                { "BuyNoAds", "com.cmtescape.noadsnew" }, { "BuyAnnaPack", "com.cmtescape.annakornanew" },
                { "BuyBrukePack", "com.cmtescape.brukecavenew" }, { "BuyLilyPack", "com.cmtescape.lilyhooknew" },
                { "BuyComboPack", "com.cmtescape.combopacknew" }, { "BuyCoins5000", "com.cmtescape.coinpack1" },
                { "BuyCoins10000", "com.cmtescape.coinpack2" }, { "BuyCoins20000", "com.cmtescape.coinpack3" }
            };
            for (int i = 0; i < products.GetLength(0); i++)
            {
                StoreButton(products[i, 0], "PurchaseItem", products[i, 1], cam, i % 2 == 0 ? 198.6f : 201.4f, 4f - i / 2);
            }
            StoreButton("RestorePurchase", "RestorePurchase", string.Empty, cam, 200f, 0f);
            new GameObject("StoreMessageBox").AddComponent<StoreMessageBox>();
        }

        static void StoreButton(string name, string function, string data, Camera cam, float x, float y)
        {
            GameObject go = new GameObject(name);
            go.layer = StoreLayer;
            go.transform.position = new Vector3(x, y, 0f);
            go.AddComponent<BoxCollider>().size = new Vector3(2.6f, 0.8f, 1f);
            Button button = go.AddComponent<Button>();
            button.Cam = cam;
            button.Event = new ButtonEvent { Function = function, IsSound = true, EventData = new ButtonEventArgs { Data = data } };
        }
    }

    /// <summary>The menu's message box for the store's results, which GoogleInApps posts for the menu's script (not in the project): the start prints them.</summary>
    public class StoreMessageBox : MonoBehaviour
    {
        void Awake()
        {
            NotificationCentre.AddObserver(this, "InAppPurchaseSuccess");
            NotificationCentre.AddObserver(this, "InAppOtherMessage");
        }

        void InAppPurchaseSuccess(object message)
        {
            Console.WriteLine("[store] " + ((string)message).Replace("\n\n", " ").Replace('\n', ' '));
        }

        void InAppOtherMessage(object message)
        {
            InAppPurchaseSuccess(message);
        }
    }
}
