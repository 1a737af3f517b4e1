/*
 * Spawns shots from shotPrefab under a cooldown. Attack sets the cooldown to shootingRate, Update
 * counts it down by frame time, and CanAttack holds once it is zero or below. Each shot is placed
 * at RightFirePoint, flagged as an enemy shot or not, and given a left or right direction, after
 * which ShotFired listeners are told.
 */
using UnityEngine;
using System;

public class WeaponScript : MonoBehaviour
{
    public ShotScript shotPrefab;
    public float shootingRate = 0.25f;
    private float shootCooldown;

    public Transform LeftFirePoint;
    public Transform RightFirePoint;
    public Action ShotFired;

    void Start()
    {
        this.shootCooldown = 0f;
    }

    private void OnDestroy()
    {
        this.ShotFired = null;
        this.LeftFirePoint = null;
        this.RightFirePoint = null;
    }

    void Update()
    {
        if (this.shootCooldown > 0)
        {
            this.shootCooldown -= Time.deltaTime;

        }
    }

    public void Attack(bool isEnemy, FacingDirection facing)
    {
        if (this.CanAttack)
        {
            // With shootingRate 0.25, the next Attack succeeds once about a quarter second of
            // frame time has passed.
            this.shootCooldown = this.shootingRate;

            //Create a new shot
            var shotTransform = Instantiate(this.shotPrefab);

            var position = Vector3.zero;
            //Assign position
            var direction = Vector3.zero;
            //Assign the shot's movement direction

            position = this.RightFirePoint.position;

            // A facing other than Left or Right leaves the direction at zero.
            switch (facing)
            {
                case FacingDirection.Left:
                    direction = Vector3.left;
                    break;

                case FacingDirection.Right:
                    direction = Vector3.right;
                    break;
            }

            shotTransform.CurrentTransform.position = position;
            shotTransform.isEnemyShot = isEnemy;
            shotTransform.MoveScript.direction = direction;

            if (this.ShotFired != null)
            {
                this.ShotFired();
            }

        }
    }

    public bool CanAttack
    {
        get
        {
            return this.shootCooldown <= 0f;
        }
    }
}
