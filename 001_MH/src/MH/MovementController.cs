/*
 * Steps the player sideways while a move button is held: along its own right axis at Speed, no
 * farther than MaxOffset from where it started. Monsters notice a moving player, and the step
 * sounds play while IsMoving.
 */
using UnityEngine;

namespace MH
{
    public class MovementController : MonoBehaviour
    {
        public float Speed = 2f;
        public float MaxOffset = 3f;

        private bool _left;
        private bool _right;
        private float _offset;
        private Vector3 _origin;
        private Vector3 _axis;

        public bool IsMoving { get; private set; }

        public bool CanMoveLeft
        {
            get { return _offset > -MaxOffset; }
        }

        public bool CanMoveRight
        {
            get { return _offset < MaxOffset; }
        }

        public void OnLeft(bool isPressed)
        {
            _left = isPressed;
        }

        public void OnRight(bool isPressed)
        {
            _right = isPressed;
        }

        private void Start()
        {
            _origin = transform.position;
            _axis = transform.right;
        }

        private void Update()
        {
            float direction = 0f;
            if (_left && CanMoveLeft)
            {
                direction -= 1f;
            }
            if (_right && CanMoveRight)
            {
                direction += 1f;
            }
            IsMoving = direction != 0f;
            if (!IsMoving)
            {
                return;
            }
            _offset = Mathf.Clamp(_offset + direction * Speed * Time.deltaTime, -MaxOffset, MaxOffset);
            transform.position = _origin + _axis * _offset;
        }
    }
}
