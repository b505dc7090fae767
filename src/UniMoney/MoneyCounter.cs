/*
 * Shows one named money amount in a UI Text. It updates on MoneyManager change events for that
 * name and rereads the amount whenever it is enabled.
 */
namespace UniMoney{
    using UnityEngine;
    using UnityEngine.UI;

    [AddComponentMenu("UniMoney/MoneyCounter")]
    public class MoneyCounter : MonoBehaviour {
        public Text textComponent;
        public string moneyName;

        private void OnEnable () {
            this.OnMoneyChange(this.moneyName);
        }

        private void Awake () {
            // Subscribing in Awake and unsubscribing in OnDestroy keeps the text updating even
            // while the component is disabled.
            MoneyManager.onMoneyChange += this.OnMoneyChange;
        }

        private void OnDestroy () {
            MoneyManager.onMoneyChange -= this.OnMoneyChange;
        }

        private void OnMoneyChange (string moneyName) {
            // Events for other money names are ignored.
            if(this.moneyName != moneyName){
                return;
            }

            this.textComponent.text = MoneyManager.Instance.GetMoney(moneyName).ToString();
        }
    }
}
