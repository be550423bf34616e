/*
 * Two result holders for an edited word link, each with the link, its resulting object state and
 * the IDs involved; the translate variant also carries the errors collected while adding.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AK.Data;
using WordsBrowser.Data;
using WordsBrowser.Models;

namespace WordsBrowser.Common
{
  public class EditTranslateResult
  {
    public DictWordLink DWLink { get; set; }
    public ObjectState State { get; set; }
    public IEnumerable<long> IDs { get; set; }
    public List<Exception> Errors { get; set; }
  }

  public class EditTraceableResult
  {
    public DictWordLink DWLink { get; set; }
    public ObjectState State { get; set; }
    public IEnumerable<long> IDs { get; set; }
  }
}
