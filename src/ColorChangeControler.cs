/*
 * Hands out pooled effect objects. Awake builds an ObjectRecycler over prefab under parent, and
 * CreateColorchanger takes one, points its StormText at the given object and target colour, then
 * activates it.
 */
using UnityEngine;

public class ColorChangeControler : MonoBehaviour {
    public static ColorChangeControler Instance;
    public GameObject parent;
    public GameObject prefab;
    private ObjectRecycler objRecycler;
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        objRecycler = new ObjectRecycler(parent, prefab, 1);
    }

    public void CreateColorchanger(GameObject obj,int targetColor)
    {

        GameObject colorChanger = objRecycler.Get;
        colorChanger.GetComponent<StormText>().SetPosition(obj,targetColor);
        colorChanger.SetActive(true);
    }
}
