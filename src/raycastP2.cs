using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Player 2's attack casts a ray forward every frame. While attack1 is true and the hit object is
/// on layer "player1", it pushes that object away.
/// </summary>
public class raycastP2 : MonoBehaviour
{
    public Color color = Color.red;
    public float raycastDistance;
    private PlayerMouvement playerMouvement;

    public float propulseForce = 2f;

    private void Start()
    {
        playerMouvement = GetComponent<PlayerMouvement>();
    }

    private void Update()
    {
        Debug.Log(playerMouvement.attack1 + "  :test");
        Vector3 raycastPosition = transform.position; // Use the position of the object containing the script
        Vector3 raycastDirection = transform.forward; // Use the forward direction of the object containing the script

        RaycastHit hit;
        if (Physics.Raycast(raycastPosition, raycastDirection, out hit, raycastDistance))
        {
            Debug.Log("Le raycast a touché l'objet : " + hit.collider.gameObject.name);
            // The ray stops at the first collider, so anything between the players blocks the
            // push.
            if (hit.collider.gameObject.layer == LayerMask.NameToLayer("player1") && playerMouvement.attack1)
            {
                Debug.Log("Le raycast a touché l'objet Player1");

                PlayerMouvement playerMouvementScript = hit.collider.GetComponent<PlayerMouvement>();

                if (playerMouvementScript != null)
                {
                    // The target's movement script is switched off around the shift and back on
                    // within the same frame.
                    playerMouvementScript.enabled = false;
                }

                // Calculez une direction opposée entre le joueur 2 et le joueur 1
                Vector3 directionOppose = hit.transform.position - transform.position;
                // Flattening before Normalize keeps the push horizontal with unit length. If both
                // players share a horizontal position, the vector is zero and nothing moves.
                directionOppose.y = 0f; // Pour assurer une propulsion horizontale
                directionOppose.Normalize();
                // Déplacez le joueur 1 dans la direction opposée
                hit.transform.Translate(directionOppose * 0.1f, Space.World);
                if (playerMouvementScript != null)
                {
                    playerMouvementScript.enabled = true;
                }
            }
        }

        // Dessiner le raycast dans la fenêtre de scène pour visualisation
        Debug.DrawLine(raycastPosition, raycastPosition + raycastDistance * raycastDirection, color);

    }
}
