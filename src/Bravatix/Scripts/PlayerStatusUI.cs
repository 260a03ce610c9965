/*
 * Shows a PlayerStatus on four sliders, copying attack, defense, speed and health into them every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Bravatix.Scripts
{
    public class PlayerStatusUI : MonoBehaviour
    {
        [SerializeField] private Slider _attackSlider;
        [SerializeField] private Slider _defenceSlider;
        [SerializeField] private Slider _speedSlider;
        [SerializeField] private Slider _hpSlider;

        private PlayerStatus _status;

        /// <summary>
        /// PlayerControl.Start calls this right after instantiating the UI. Update reads the status
        /// without a null check, so this call must come first.
        /// </summary>
        public void Initialize(PlayerStatus status)
        {
            _status = status;
            _attackSlider.maxValue = PlayerStatus.MaxAttack;
            _defenceSlider.maxValue = PlayerStatus.MaxDefence;
            _speedSlider.maxValue = PlayerStatus.MaxSpeed;
            // PlayerStatus caps health at 1, which matches this maximum.
            _hpSlider.maxValue = 1f;
        }

        private void Update()
        {
            _attackSlider.value = _status.Attack;
            _defenceSlider.value = _status.Defense;
            _speedSlider.value = _status.Speed;
            _hpSlider.value = _status.Health;
        }
    }
}
