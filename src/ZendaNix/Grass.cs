/*
 * Grass patch that, on its first hit, sets its scale to one and emits ten hit particles; isCut
 * makes later hits do nothing.
 */
using UnityEngine;

namespace ZendaNix{
	public class Grass : MonoBehaviour
	{
		public ParticleSystem fxHit;

		private bool isCut;
        
        
        private void GetHit(int amount)
        {
            if(!isCut)
            {
                isCut = true;
                transform.localScale = new Vector3(1,1,1);
                fxHit.Emit(10);
            }
        }        
    }		
}
