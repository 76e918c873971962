/*
 * Shows the ModalDialog singleton with a fixed title and message.
 */
using UnityEngine;

public class ModalByScript : MonoBehaviour
{
    public void DisplayModal()
    {
        ModalDialog.Instance.Show("Test", "Message", true);
    }
}
