/*
 * Declares no members, so it behaves as a plain VD_Manager.
 */
using UnityEngine;

using System.Security.Cryptography;

public class VD_InAppPurchaseManager : VD_Manager {

}
