/*
 * Writes the player's health, damage multiplier, defense and speed as four lines on the attached
 * Text, and rebuilds them every frame. Start caches the Text, and Initialize must supply a
 * PlayerStatus before the first Update.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Bravatix.Scripts{
    [Serializable, RequireComponent(typeof(Text))]
    public class StatusIndicator:MonoBehaviour{
        const string Atksubfix = "Damage Multiplier: ";
        const string Defsubfix = "Defense: ";
        const string Spdsubfix = "Speed: ";
        const string HPsubfix = "Health: ";

    	Text _text;
		PlayerStatus _playerStatus;

		public void Initialize(PlayerStatus status)
		{
			_playerStatus = status;
		}
		
		void Start()
		{
			_text = GetComponent<Text>();

		}

		void Update()
		{
			_text.text = HPsubfix + _playerStatus.Health;
			// The attack value is shown with an "x" in front, as a multiplier.
			_text.text += "\n" + Atksubfix + "x" + _playerStatus.Attack;
			_text.text += "\n" + Defsubfix + _playerStatus.Defense;
			_text.text += "\n" + Spdsubfix + _playerStatus.Speed;

		}
    }
}
