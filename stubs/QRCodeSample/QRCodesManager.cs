// Stand-in for the QR tracker of Microsoft's QRCodeSample (HoloLens device code, not served by any registry).
// The device is simulated: CodeSeen tells it that a code was seen. While tracking it raises QRCodeAdded the
// first time a text is seen and QRCodeUpdated after; while not tracking it raises nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace QRCodeSample
{
    public class QRCodesManager : MonoBehaviour
    {
        public static QRCodesManager Instance { get; private set; }

        private readonly HashSet<string> _seen = new HashSet<string>();
        private bool _isTracking;

        /// <summary>A code was seen for the first time: its text and position.</summary>
        public event Action<string, Vector3> QRCodeAdded;

        /// <summary>A code already seen was seen again: its text and position.</summary>
        public event Action<string, Vector3> QRCodeUpdated;

        private void Awake()
        {
            Instance = this;
        }

        public void StartQRTracking()
        {
            _seen.Clear();
            _isTracking = true;
        }

        public void StopQRTracking()
        {
            _isTracking = false;
        }

        /// <summary>Device simulation: the camera sees a code at a position.</summary>
        public void CodeSeen(string text, Vector3 position)
        {
            if (!_isTracking) return;
            (_seen.Add(text) ? QRCodeAdded : QRCodeUpdated)?.Invoke(text, position);
        }
    }
}
