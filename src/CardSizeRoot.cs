/*
 * Unity component whose Start and Update hooks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
public class CardSizeRoot : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }
}
