/*
 * Animates a transform with optional bobbing, spinning and scale pulsing, all driven by one shared
 * elapsed-time counter, and offers a decaying random shake. Start records the position, scale and
 * local position that the effects move around or return to.
 */
using UnityEngine;
using System.Collections;

public class AnimateObject : MonoBehaviour {
    public float rotateSpeed = 1f;
    public float bounceAmplitude = 1f;
    public float bounceSpeed = 5f;
    public float popAmplitude = 1f;
    public float popSpeed = 5f;

    public bool pop = true;
    public bool bob = true;
    public bool rotate = true;
    public bool randomiseYRot = true;

    float index;
    Vector3 pos;
    Vector3 scale;

    Vector3 homePos;

    // Use this for initialization
    void Start()
    {
        // This runs before the base values are captured, so the random yaw becomes part of the
        // starting pose.
        if (randomiseYRot) transform.Rotate(Vector3.up * Random.Range(0, 360));

        pos = transform.position;
        scale = transform.localScale;
        homePos = transform.localPosition;
    }

    // Update is called once per frame
    public void Update ()
    {
        if (bob || rotate || pop)
        {
            index += Time.deltaTime;
        }

        if (bob) Bob();
        if (rotate) Rotate();
        if (pop) Pop();
   }

   void Bob()
    {
        // Taking the absolute value of the sine keeps the object at or above its start height.
        // With amplitude 1 and speed 5 it reaches height 1 every π/5 ≈ 0.63 s.
        var y = Mathf.Abs(bounceAmplitude * Mathf.Sin(bounceSpeed * index));
        transform.position = new Vector3(transform.position.x, y + pos.y, transform.position.z);
    }

    void Rotate()
    {
        // A rotateSpeed of 1 turns the object 60 degrees per second about Y.
        transform.rotation *= Quaternion.Euler(0f, rotateSpeed * 60f * Time.deltaTime, 0);
    }

    void Pop()
    {
        var v = Mathf.Abs(popAmplitude  * Mathf.Sin(popSpeed * index));
        transform.localScale = new Vector3(scale.x + v, scale.y + v, scale.z + v);
    }

    bool shaking = false;

    public void Shake(float timer, float intensity)
    {
        // Calls made while a shake is already running are ignored.
        if (!shaking) StartCoroutine(IShake(timer, intensity));
    }

    // A shake stops with its object; the next Shake may start again.
    void OnEnable()
    {
        shaking = false;
    }

    IEnumerator IShake(float timer, float intensity)
    {
        shaking = true;
        if (intensity > 0)
        {
            while (timer >= 0)
            {
                this.gameObject.transform.position += Random.onUnitSphere * intensity * 0.1f;
                // Unscaled time lets the shake run and fade even when Time.timeScale is zero. Each
                // step, intensity shrinks by that frame's fraction of a second.
                timer -= Time.unscaledDeltaTime;
                intensity *= 1f - Time.unscaledDeltaTime;
                yield return null;
            }
        }
		transform.localPosition = homePos;
		shaking = false;
    }
}
