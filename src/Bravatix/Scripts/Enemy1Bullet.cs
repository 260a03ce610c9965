/*
 * Holds a bullet prefab and an interval exposed through a property, and adds each frame's time to
 * a running timer.
 */
using UnityEngine;

namespace Bravatix.Scripts
{
    public class Enemy1Bullet : MonoBehaviour
    {
        private float time;
        [SerializeField] private float bulletInterval;

        public float BulletInterval { get { return bulletInterval; } set { bulletInterval = value; }}

        public GameObject Bullet;

        private void Update()
        {
            time += Time.deltaTime;
        }
    }
}
