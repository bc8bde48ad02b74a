/*
 * Unity component that attaches a single public integer card number to a GameObject.
 */
using UnityEngine;

public class CardInfo : MonoBehaviour
{
    public int cardNumber;
}
