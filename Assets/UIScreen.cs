/*
 * Tags a screen object with an inspector-set integer Id for matching.
 */
using UnityEngine;

public class UIScreen : MonoBehaviour
{
    [SerializeField] private int _id;
    public int Id { get { return _id; } }
}
