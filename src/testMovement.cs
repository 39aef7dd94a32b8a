using UnityEngine;

public class testMovement : MonoBehaviour
{
    public float moveSpeed = 5f; // —корость передвижени€
    public float jumpForce = 5f; // —ила прыжка
    public Transform groudCheck; // ѕроверка есть ли какой-либо объект в точке
    public LayerMask groundLayer; // ”казывает по какому слою определ€тьс€ ground layer
    private Rigidbody rb; // ‘изика
    private bool isGrounded; // ѕровер€ет прикасаетс€ ли объект к поверхности


    private void Start()
    {
        rb = GetComponent<Rigidbody>(); // «агружаем физику и ссилаемс€
    }
    void Update()
    {

        float horizontal = Input.GetAxis("Horizontal"); // ќсь D-A
        float vertical = Input.GetAxis("Vertical"); // ќсь W-S
        
        // The 0.2 radius sphere only counts colliders on groundLayer, so the groudCheck point must
        // sit just below the body.
        isGrounded = Physics.CheckSphere(groudCheck.position, 0.2f, groundLayer);
        Vector3 move = new Vector3(horizontal, 0f, vertical) * moveSpeed * Time.deltaTime; // –ассчитываем позицию-вектор движени€ относительно скорости
        // Scaling by deltaTime before TransformDirection keeps distance per second independent of
        // frame rate and makes input follow the object's facing.
        rb.position += transform.TransformDirection(move); // —оздаем вектор движени€ позиции

        // GetKeyDown fires once per press, so holding space gives a single impulse.
        if (Input.GetKeyDown(KeyCode.Space) && isGrounded) // ≈сли нажимаетс€ пробел..
        {
            rb.AddForce(new Vector3(0f, jumpForce, 0f), ForceMode.Impulse);
        }
    }
}
