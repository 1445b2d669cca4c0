/*
 * Shows either the register button or the spinner: the button when registering is allowed, the
 * spinner while a request runs.
 */
using UnityEngine;

public class registerUI : MonoBehaviour
{
    public GameObject registerButton;
    public GameObject spinner;

    public void canRegister()
    {
        registerButton.SetActive(true);
        spinner.SetActive(false);
    }

    public void canNotRegister()
    {
        registerButton.SetActive(false);
        spinner.SetActive(true);
    }
}
