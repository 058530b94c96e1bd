/*
 * Configures the coin shop's in-app purchases on top of AM_Purchase. Init fills the base class's
 * public key, product list and validation delegate from APvDZ_Platform, then starts the base
 * initialization; its completion delegate restores the double-coins flag. BuyItem and WasUpgrade
 * are thin wrappers that turn APvDZ_ITEM values into base-class calls.
 */
using UnityEngine;
using System;

public class APvDZ_Purchase : AM_Purchase
{
    private static Action<bool> _restoreCallback;

    public static void BuyItem(APvDZ_ITEM item, Action<bool, int> callback)
    {
        // The enum is passed as its integer value, so the numbering of APvDZ_ITEM decides which
        // number the base class receives.
        AM_Purchase.BuyItem((int)item, callback);
    }

    public static AM_BUY_ERROR Restore(Action<bool> callback)
    {
        AM_BUY_ERROR result = AM_BUY_ERROR.CANT_MAKE_PAYMENTS;

        return result;
    }

    public static AM_INIT_ERROR Init(Action<System.Object, Action<bool>> validationPurchase)
    {
        // When the platform has no coin shop, nothing is configured and the base Init is never
        // called.
        if(APvDZ_Platform.isShopCoins == false)
        {
            return AM_INIT_ERROR.NOT_SUPPORTED;
        }

        _publicKey = APvDZ_Platform.publicKey;

        // Each product ID is the platform prefix plus a fixed suffix, and entries keep their array
        // position, so inserting one shifts every later position.
        _items = new string[] {
            APvDZ_Platform.prefix + ".gorstkamonet",
            APvDZ_Platform.prefix + ".meshocheksmonetami",
            APvDZ_Platform.prefix + ".gorshoksmonetami",
            APvDZ_Platform.prefix + ".syndyksmonetami",
            APvDZ_Platform.prefix + ".gorasmonetami",
            APvDZ_Platform.prefix + ".donate3",
            APvDZ_Platform.prefix + ".donate5",
            APvDZ_Platform.prefix + ".unlock",
            APvDZ_Platform.prefix + ".secret1",
            APvDZ_Platform.prefix + ".secret2",
            APvDZ_Platform.prefix + ".secret3",
            APvDZ_Platform.prefix + ".partial",
            APvDZ_Platform.prefix + ".complete",
            APvDZ_Platform.prefix + ".group",
            APvDZ_Platform.prefix + ".pack",
            APvDZ_Platform.prefix + ".meshochek",
            APvDZ_Platform.prefix + ".gorshok",
            APvDZ_Platform.prefix + ".syndyk",
            APvDZ_Platform.prefix + ".stack",
            APvDZ_Platform.prefix + ".pile",
            APvDZ_Platform.prefix + ".crate",
            APvDZ_Platform.prefix + ".double"
        };

        _validationPurchase = validationPurchase;

        return AM_Purchase.Init(delegate (bool res) {
            Debug.Log("APvDZ_Purchase Init result:" + res);

            // This check runs whatever res is, so a failed init still asks WasBought about DOUBLE.
            if(WasBought(APvDZ_ITEM.DOUBLE))
            {
                Upgrade.doubleCoins = true;
            }
            
        });
    }

    public static bool WasUpgrade()
    {
        return WasBought(APvDZ_ITEM.UPGRADE);
    }
}
