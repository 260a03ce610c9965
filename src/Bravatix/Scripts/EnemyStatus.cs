/*
 * Serializable hit point, attack and defence values for an enemy, implementing IEnemy. Each
 * property reads and writes its backing field unchanged, and the fields can be set in the
 * inspector.
 */
using System;
using UnityEngine;

namespace Bravatix.Scripts
{
    [Serializable]
    public class EnemyStatus : IEnemy
    {
        [SerializeField] private float _hp;
        [SerializeField] private int _attack;
        [SerializeField] private int _defence;

        public float Hp
        {
            get { return _hp; }
            set { _hp = value; }
        }

        public int Attack
        {
            get { return _attack; }
            set { _attack = value; }
        }

        public int Defence
        {
            get { return _defence; }
            set { _defence = value; }
        }
    }
}
