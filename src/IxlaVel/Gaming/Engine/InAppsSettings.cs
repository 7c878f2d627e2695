/*
 * Declares InAppInfo, a serializable record whose SetDefaults turns ads on, and an empty
 * InAppsSettings component derived from an empty abstract MonoBehaviour base.
 */
using UnityEngine;
using System;
using Engine = IxlaVel.Gaming.Engine;

namespace IxlaVel.Gaming.Engine {
    [Serializable]
    public class InAppInfo
    {
        public bool IsShowAds;
        public void SetDefaults()
        {
            IsShowAds = true;
        }
    }
}

/// <summary>
/// In apps settings.
/// </summary>
public class InAppsSettings : Engine.Common._InAppsSettings
{
}

namespace IxlaVel.Gaming.Engine.Common
{
    /// <summary>
    /// _ in apps settings.
    /// </summary>
    public abstract class _InAppsSettings : MonoBehaviour
    {


    }
}
