/*
 * Single-method contract; implementers do their work when Process is called.
 */
using UnityEngine;

namespace GalvaNor.Common.Interface
{
    public interface ICallbackHandler
    {
        void Process();
    }
}
