/*
 * Trigger box placed under an Absorbable object; it sets the area within which that object can be
 * pulled toward the player. OnAwake sizes the BoxCollider from _absorbDistance and shifts it back
 * by half that distance, so the box runs from the object to _absorbDistance along local negative
 * z. Example: a distance of 10 gives a 12×10×10 box centred at z = -5, spanning z 0 to -10.
 */
using UnityEngine;


public class AbsorbArea : PlayerTriggerable {
    [SerializeField]
    private bool _forceAbsorb = false;
    private BoxCollider _boxCollider;
    private Absorbable _absorbable;
    [SerializeField]
    private float _absorbDistance = 10f;

    protected override void OnAwake()
    {
        if (transform.parent == null || transform.parent.GetComponent<Absorbable>() == null)
        {
            Debug.LogError("It must stay under an Absorbable object.");
        }
        else
        {
            _absorbable = transform.parent.GetComponent<Absorbable>();
            _boxCollider = GetComponent<BoxCollider>();
            _boxCollider.size = new Vector3(_absorbDistance * 1.2f, _absorbDistance, _absorbDistance);
            _boxCollider.center = new Vector3(0.0f, 0.0f, 0.0f - _absorbDistance / 2.0f);
        }
    }

    protected override void OnPlayerEnterTrigger(Player player)
    {

    }

    void OnEnable()
    {
        _boxCollider.enabled = true;
    }
    void OnTriggerStay(Collider other)
    {
    }
    private void TryAbsorb(Player player)
    {
        if (_forceAbsorb || player.LevelModel.IsAbsorbing)
        {
            _boxCollider.enabled = false;
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(_absorbable.Absorb(player));
            }
        }
    }
}
