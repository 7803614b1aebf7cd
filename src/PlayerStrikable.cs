/*
 * Base for obstacles the player can break. On entry, a striking player, or a sliding one when
 * slide attacks are allowed, breaks it. Otherwise the player goes through TryKill, and the
 * obstacle still breaks on SavedByWeapon, Fail or Invincible. Breaking plays the player's strike
 * at this position, then runs the subclass's DoStrikeByPlayer.
 */
using UnityEngine;

public abstract class PlayerStrikable : PlayerTriggerable {
    protected BoxCollider _boxCollider;
    float _originalColliderHeight;

    [SerializeField]
    protected bool _allowSlideAttack = true;
    [SerializeField]
    protected bool _allowJumpAttack = true;

    public bool AllowJumpAttack {
        get { return _allowJumpAttack; }
    }

    public bool AllowSlideAttack {
        get { return _allowSlideAttack; }
    }

    /// <summary>
    /// Raises the collider to height 20 and keeps its width and depth; OnDisable restores the
    /// height read in OnAwake.
    /// </summary>
    public void SetAboutToBeStruck () {
        _boxCollider.size = new Vector3(_boxCollider.size.x, 20.0f, _boxCollider.size.z);
    }

    protected override void OnAwake () {
        _boxCollider = GetComponent<BoxCollider>();
        _originalColliderHeight = _boxCollider.size.y;
    }

    protected virtual void OnDisable () {
        _boxCollider.size = new Vector3(_boxCollider.size.x, _originalColliderHeight, _boxCollider.size.z);
    }

    protected override void OnPlayerEnterTrigger(Player player) {
        // Unity still delivers trigger messages to disabled behaviours, so this check keeps a
        // disabled obstacle inert.
        if ( enabled ) {
            if ( player.MoveModel.IsStriking || (_allowSlideAttack && player.MoveModel.IsSliding) ) {
                StrikeByPlayer(player, transform.position);
            } else {
                // Any other kill result leaves the obstacle intact.
                Player.KillResult result = player.TryKill();
                if ( result == Player.KillResult.SavedByWeapon 
                    || result == Player.KillResult.Fail 
                    || result == Player.KillResult.Invincible) {
                    StrikeByPlayer(player, transform.position);
                }
            }
        }
    }

    protected abstract void DoStrikeByPlayer(Player player);

    void StrikeByPlayer(Player player, Vector3 strikePosition) {
        player.ExecStrike(strikePosition);
        DoStrikeByPlayer(player);
    }
}
