using UnityEngine;

public class squish : MonoBehaviour
{
    [SerializeField] private float squishFactor = 0.5f; // Ќасколько сильно кубик может сжиматьс€
    [SerializeField] private float maxSquish = 0.5f; // ћаксимальное сжатие кубика
    [SerializeField] private float recoverySpeed = 5f; // —корость восстановлени€ формы кубика

    public GameObject mesh; // ћеш дл€ изменени€ масштаба

    private Rigidbody rb; // ‘изика дл€ отслежива€ и изменени€ масштаба
    private Vector3 originalScale; // ќригинальный масштаб кубика

    private void Start() {
        originalScale = mesh.transform.localScale; // —охран€ем начальный масштаб мешу
        rb = GetComponent<Rigidbody>(); // «агружаем физику
    }

    private void Update() {
        Vector3 velocity = rb != null ? rb.velocity : Vector3.zero; // –ассчитываем скорость и присуждаем ровную и плоскую скорости
        // Moving sideways or forward thins the model on that axis, so with squishFactor 0.5 a
        // speed of 1 gives 1 - 0.5 = 0.5, the clamp floor when maxSquish is 0.5.
        float squishX = Mathf.Clamp(1 - Mathf.Abs(velocity.x) * squishFactor, 1 - maxSquish, 1 + maxSquish); // ўитаем сжатие пообъему
        // Height grows with total speed, including falling, so the model stretches while the other
        // axes shrink; the clamp keeps the factor between 0.5 and 1.5 by default.
        float squishY = Mathf.Clamp(1 + Mathf.Abs(velocity.magnitude) * squishFactor, 1 - maxSquish, 1 + maxSquish); // ўитаем сжатие по ускорению
        float squishZ = Mathf.Clamp(1 - Mathf.Abs(velocity.z) * squishFactor, 1 - maxSquish, 1 + maxSquish); // ўитаем сжатие по глубине
        Vector3 targetScale = new Vector3(originalScale.x * squishX, originalScale.y * squishY, originalScale.z * squishZ); // Ќовый масштаб кубика
        // Easing toward the target each frame, rather than setting it, is what lets the shape
        // return smoothly once speed drops.
        mesh.transform.localScale = Vector3.Lerp(mesh.transform.localScale, targetScale, Time.deltaTime * recoverySpeed);
    }
}
