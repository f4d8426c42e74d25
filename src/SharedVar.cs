/*
 * Holds the selection flag that SwitchItem uses to find which player child is the equipped item.
 */
using UnityEngine;

public class SharedVar : MonoBehaviour {

    public bool isSelected;
}
