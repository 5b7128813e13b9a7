/*
 * Component whose Start and Update are empty, adding no behaviour.
 */
using UnityEngine;

public class Tiles : MonoBehaviour
{
    #region Unity Methods

    void Start()
    {

    }

    void Update()
    {

    }

    #endregion
}
