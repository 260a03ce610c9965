/*
 * Mutable player stats, shared by reference between PlayerControl and the UI and guard that read
 * them. Health is capped at 1 on every write but has no lower bound, and PlayerControl treats a
 * negative value as death.
 */
using System;
using UnityEngine;

namespace Bravatix.Scripts
{
    [Serializable]
    public class PlayerStatus
    {
        /// <summary>
        /// Upper limits used as slider maxima; PlayerControl's clamp keeps the stats within 0 to 1.
        /// </summary>
        public static readonly float MaxAttack = 1;
        public static readonly float MaxDefence = 1f;
        public static readonly float MaxSpeed = 1f;

        [SerializeField] private float _health;
        [SerializeField] private float _attack;
        [SerializeField] private float _defense;
        [SerializeField] private float _speed;
        [SerializeField] private int _score;

        public PlayerStatus()
        {
            // Goes through the setter, so the cap of 1 applies from the start.
            Health = 1f;
            _attack = 1f;
            _defense = 1f;
            _speed = 1f;
            Score = 0;
        }

        public float Health
        {
            get => _health;
            // Writing 1.3 stores 1, while writing -0.2 stores -0.2.
            set => _health = Mathf.Min(value, 1f);
        }

        public float Attack
        {
            get => _attack;
            set => _attack = value;
        }

        public float Defense
        {
            get => _defense;
            set => _defense = value;
        }

        /// <summary>
        /// Returns the defense value.
        /// </summary>
        public float AttackForDefence => _defense;

        public float Speed
        {
            get => _speed;
            set => _speed = value;
        }

        public int Score
        {
            get => _score;
            set => _score = value;
        }
    }
}
