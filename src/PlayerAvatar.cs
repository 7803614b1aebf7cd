/*
 * Shows the weapon object while the level model reports a weapon and hides it otherwise. OnEnable
 * hides it at once, and a missing weapon object is ignored.
 */
using UnityEngine;
using Fennerel;
using Fennerel.Setting;
using Fennerel.Group;
using Prime31;
using BrameTix;
public class PlayerAvatar : ElementViewComponent<Player> {

    [SerializeField] private SkinnedMeshRenderer[] _meshRenderers;
    [SerializeField] private GameObject _weapon;
   

    void OnEnable() {
        Context.LevelModel.OnWeaponChange += OnWeaponChange;
        OnWeaponChange(false);
    }

    void OnDisable() {
        Context.LevelModel.OnWeaponChange -= OnWeaponChange;
	}
    void OnWeaponChange(bool isWithWeapon) {
        if (_weapon != null) {
            _weapon.SetActive(isWithWeapon);
        }
    }

}
