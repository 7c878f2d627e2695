using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// The coin magnet. MagnetEffect("path") turns it on toward the object at that path (the truck's
    /// body), MagnetEffect("Off") turns it off. While on, the component (one in the level scene)
    /// pulls every coin (tag "tagCurrencyOneDollor") within Radius toward that object.
    /// </summary>
    public class _MagnetEffect : MonoBehaviour
    {
        public float Radius = 40f;
        public float PullSpeed = 200f;

        private static Transform target;

        public static void MagnetEffect(string targetPath)
        {
            target = null;
            if (targetPath != "Off")
            {
                GameObject go = GameObject.Find(targetPath);
                if (go)
                {
                    target = go.transform;
                }
            }
        }

        void Update()
        {
            if (!target)
                return;
            foreach (GameObject coin in GameObject.FindGameObjectsWithTag("tagCurrencyOneDollor"))
            {
                Vector3 toTarget = target.position - coin.transform.position;
                if (toTarget.sqrMagnitude <= Radius * Radius)
                {
                    coin.transform.position = Vector3.MoveTowards(coin.transform.position, target.position, PullSpeed * Time.deltaTime);
                }
            }
        }
    }
}
