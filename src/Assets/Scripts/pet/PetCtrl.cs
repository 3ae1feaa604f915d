/*
 * Shows a pet's state visually by switching a rainbow shader component on or off, setting the
 * Animator's hungry and dead flags, and shrinking the pet while it is dead. The public bools
 * mirror the last requested state.
 */
using UnityEngine;

public class PetCtrl : MonoBehaviour
{
    public DataType.PetInfo info;
    _2dxFX_PlasmaRainbow plasmaRainbow;
    public bool isChangeColor = false;
    public bool isHungry = false;
    public bool isDie = false;
    Vector3 oriScale;
    /// <summary>
    /// Stores the scale the object has each time it is enabled, so SetDie(false) returns it to that
    /// size.
    /// </summary>
    void OnEnable()
    {
        oriScale = gameObject.transform.localScale;
    }
    public void StartColorChange()
    {
        if (plasmaRainbow == null)
        {
            plasmaRainbow = gameObject.AddComponent<_2dxFX_PlasmaRainbow>();
        }
        isChangeColor = true;
        plasmaRainbow.enabled = true;
    }
    public void StopColorChange()
    {
        // Stopping before any start still creates the component, then leaves it disabled.
        if (plasmaRainbow == null)
        {
            plasmaRainbow = gameObject.AddComponent<_2dxFX_PlasmaRainbow>();
        }
        isChangeColor = false;
        plasmaRainbow.enabled = false;
    }
    public void SetHungry(bool isHungry)
    {
        this.isHungry = isHungry;
        if (isHungry)
        {
            gameObject.GetComponent<Animator>().SetBool("isHungry", true);
        }
        else
        {
            gameObject.GetComponent<Animator>().SetBool("isHungry", false);
        }
    }
    public void SetDie(bool isDie)
    {
        this.isDie = isDie;
        if (isDie)
        {
            gameObject.GetComponent<Animator>().SetBool("isDie", true);
            // This is an absolute size, not a multiple of the original scale.
            gameObject.transform.localScale = new Vector3(0.3f, 0.3f, 1f);
        }
        else
        {
            gameObject.GetComponent<Animator>().SetBool("isDie", false);
            gameObject.transform.localScale = oriScale;
        }
    }
}
