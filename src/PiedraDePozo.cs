/*
 * Component with no fields or methods; it only marks objects by its type.
 */
using UnityEngine;

public class PiedraDePozo : MonoBehaviour
{
}
