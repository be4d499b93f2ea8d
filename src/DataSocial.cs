/*
 * Opens whatever address a UI button passes in.
 */
using UnityEngine;

public class DataSocial : MonoBehaviour
{
    public void Social_Pressed(string address)
    {
        Application.OpenURL(address);
    }
}
