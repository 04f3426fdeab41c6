using UnityEngine;

/// <summary>
/// Adds nothing to GuestsControl; each override only forwards to the base class. It exists as the
/// pooled type behind tag "Guest1".
/// </summary>
public class Guest1 : GuestsControl
{
    public override void OnEnable()
    {
        base.OnEnable();
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();
    }
    public override void GuestApper(int numberSkin)
    {
        base.GuestApper(numberSkin);
    }

    public override void OnTriggerEnter2D(Collider2D other)
    {
        base.OnTriggerEnter2D(other);
    }
}
