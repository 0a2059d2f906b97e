/*
 * Refills a weapon's spare ammo over time while a supply condition holds. Each Update during
 * supply adds the frame time to a running total. Whenever the total crosses the weapon's
 * SupplyInterval, every whole interval passed becomes one round of spare ammo, and the callback is
 * told how many were added. Stopping supply or switching weapons resets the running time.
 */
using UnityEngine;


    public class CWeaponAmmoLoader
    {
        public CWeaponAmmoLoader()
        {
            m_SuppliedWeapon = null;
            m_SupplyingDuration = 0.0f;
            m_SuppliedAmount = 0.0f;
            m_bSupplying = false;
        }

        /// <summary>
        /// Assigning a different weapon resets the accumulated time; assigning the same one keeps
        /// it.
        /// </summary>
        public IUseAmmoWeapon SuppliedWeapon
        {
            set
            {
                if( m_SuppliedWeapon != value )
                {
                    m_SuppliedWeapon = value;
                    ResetState();
                }
            }
        }
        public OnAddAmmoDelegate OnAddAmmoCallback
        {
            set{ m_OnAddAmmo = value; }
        }

        public void ResetState()
        {
            m_SupplyingDuration = 0.0f;
            m_SuppliedAmount = 0.0f;
        }
        public void Update( bool i_bSupply )
        {
            if( m_SuppliedWeapon == null ){
                return;
            }

            // 弾を補充するかどうかを取得する
            // 既に弾を制限値まで持っていたら補充しない
            if( m_SuppliedWeapon.MaxSpareAmmoCount <= m_SuppliedWeapon.SpareAmmoCount ){
                i_bSupply = false;
            }

            bool bLastSupplying = m_bSupplying;
            m_bSupplying = i_bSupply;
            if( m_bSupplying )
            {
                float fLastValue = m_SupplyingDuration;
                m_SupplyingDuration += Time.deltaTime;
                // Example: with an interval of 0.5, a total of 0.4 and a 1.2-second frame, the
                // total becomes 1.6. The loop subtracts three intervals, leaving 0.1, and adds 3
                // rounds.
                if( ( fLastValue < m_SuppliedWeapon.SupplyInterval ) && ( m_SuppliedWeapon.SupplyInterval <= m_SupplyingDuration ) )
                {
                    int nLoadedAmmo = 0;
                    while( m_SupplyingDuration > m_SuppliedWeapon.SupplyInterval ){
                        m_SupplyingDuration -= m_SuppliedWeapon.SupplyInterval;
                        nLoadedAmmo++;
                    }
                    m_SuppliedWeapon.AddSpareAmmo( nLoadedAmmo );

                    if( m_OnAddAmmo != null ){
                        m_OnAddAmmo( m_SuppliedWeapon, nLoadedAmmo );
                    }
                }
            }
            else if( bLastSupplying )
            {
                // Partial progress is lost when supply stops.
                ResetState();
            }
        }

        private IUseAmmoWeapon m_SuppliedWeapon;



        /// <summary>
        /// 累計補充時間
        /// </summary>
        private float m_SupplyingDuration;
        /// <summary>
        /// 累計補充弾数
        /// </summary>
        private float m_SuppliedAmount;
        private bool m_bSupplying;


        /// <summary>
        /// Receives the weapon and the number of rounds just added.
        /// </summary>
        public delegate void OnAddAmmoDelegate( IUseAmmoWeapon i_Weapon, int i_Add );
        private OnAddAmmoDelegate m_OnAddAmmo;
    }
