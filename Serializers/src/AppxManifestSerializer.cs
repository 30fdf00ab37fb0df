/*
 * Lets callers read the display name, description, publisher name, logo and application list the
 * same way, whether the 2010 or the 2015 manifest class parsed the package.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Xml.Schema;
using System.Xml.Serialization;


namespace Serializers
{
    public abstract class AppxManifestSerializer
    {
        public abstract String OutputDisplayName { get; }

        public abstract String OutputDescription { get; }

        public abstract String OutputPublisherDisplayName { get; }

        public abstract String OutputLogo { get; }

        /// <summary>
        /// Each item is built from one parsed Application element.
        /// </summary>
        public abstract IEnumerable<AppxApplication> OutputApplications { get; }
    }
}
